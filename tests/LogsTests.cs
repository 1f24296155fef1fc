/*
 * Tests the log list page. The static constructor seeds the data once per run. It adds a member
 * user (M) and an admin user (A), and then, for every UserInfo row, one LogType 0 entry dated now
 * and one LogType 1 entry at a fixed past date. Each case then checks which user's entries a kind
 * of list shows, plus search, paging, deletion and the rights needed for the tools.
 */
using Xunit;

public class LogsTests
{
    const string F = "ctl00$ContentPlaceHolder1$";
    readonly Browser b = Browser.SignIn(Browser.Admin);

    static LogsTests()
    {
        Db.Scalar("INSERT INTO UserInfo (UserName,password,HeadFlag,MenuRight) VALUES ('logmember',MD5('pw'),'M',''), ('logadmin',MD5('pw'),'A','');"
            + "INSERT INTO System_Log (UserId,UserName,LogType,LogContent,LogTime) SELECT Uid,UserName,0,CONCAT(UserName,'的操作'),NOW() FROM UserInfo;"
            + "INSERT INTO System_Log (UserId,UserName,LogType,LogContent,LogTime) SELECT Uid,UserName,1,CONCAT(UserName,'的错误'),'2020-05-01' FROM UserInfo;");
    }

    /// <summary>
    /// Per the data, Type=0 shows the signed-in admin's own entries, Type=1 shows member entries,
    /// and Type=2 shows other admin accounts' entries. Logtype=1 switches from operations to
    /// errors.
    /// </summary>
    [Theory]
    [InlineData("Type=0", "admin的操作", "logadmin的操作")]
    [InlineData("Type=1", "logmember的操作", "admin的操作")]
    [InlineData("Type=2", "logadmin的操作", "logmember的操作")]
    [InlineData("Type=2&Logtype=1", "logadmin的错误", "logadmin的操作")]
    public void EachKindListsItsOwnLogs(string query, string shown, string hidden)
    {
        var html = b.Get(Browser.Admin + "pub/logsList.aspx?" + query);
        Assert.Contains(">" + shown + "<", html);
        Assert.DoesNotContain(">" + hidden + "<", html);
    }

    [Fact]
    public void SearchPagesAndSwitchesKind()
    {
        // seq_1_to_25 is a MariaDB sequence table holding the numbers 1 to 25, so this adds 25
        // matching entries.
        Db.Scalar("INSERT INTO System_Log (UserId,UserName,LogType,LogContent,LogTime) SELECT 1,'admin',0,CONCAT('分页日志',seq),NOW() FROM seq_1_to_25");
        b.Get(Browser.Admin + "pub/logsList.aspx?Type=2");
        b.Post(F + "butSeach", F + "txtSeach", "分页日志");
        Assert.Contains("共 25 条 第 1/2 页", b.Html);
        b.Post(F + "FenYe:2");
        Assert.Contains("共 25 条 第 2/2 页", b.Html);
        // With 25 rows over 2 pages, page 2 shows 25 - 20 = 5 rows, which means 20 rows per page.
        Assert.Equal(5, b.Html.Split(">分页日志").Length - 1);

        // The date range covers only the seeded errors, but this list still shows LogType 0, so
        // nothing matches. The Logtype=1 list below finds the error.
        b.Post(F + "butSeach", F + "startdate", "2020-04-30", F + "enddate", "2020-05-01", F + "txtSeach", "");
        Assert.Contains("共 0 条", b.Html);
        b.Get(Browser.Admin + "pub/logsList.aspx?Type=2&Logtype=1");
        b.Post(F + "butSeach", F + "startdate", "2020-04-30", F + "enddate", "2020-05-01");
        Assert.Contains(">logadmin的错误<", b.Html);

        // Mimics the drop-down's auto postback: an empty argument, with the new value posted in
        // the field. The redirect must keep Logtype.
        b.Post(F + "DropHeadFlag:", F + "DropHeadFlag", "1");
        Assert.EndsWith("logsList.aspx?Type=1&Logtype=1", b.Url.ToString());
    }

    [Fact]
    public void DeleteRemovesTheSelectedLogsOnly()
    {
        b.Get(Browser.Admin + "pub/logsList.aspx?Type=1");
        b.Post(F + "BtnDelete");
        Assert.Contains("请选择需要操作的项", b.Html);
        // ctl01 is the first grid row's check box. The asserts show it is the member's operation
        // entry, while the member's error entry stays.
        b.Post(F + "BtnDelete", F + "DataGrid1$ctl01$ChkSelect", "on");
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM System_Log WHERE LogContent='logmember的操作'"));
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM System_Log WHERE LogContent='logmember的错误'"));
    }

    [Fact]
    public void ToolsAreOnlyForFullRights()
    {
        // ExecuteScalar returns the SELECT's value because the INSERT yields no rows, so menu
        // holds the new menu's id.
        var menu = Db.Scalar("INSERT INTO MenuInfo (MenuName,MenuUrl) VALUES ('我的日志','pub/logsList.aspx?Type=0'); SELECT LAST_INSERT_ID()");
        Db.Scalar($"INSERT INTO UserInfo (UserName,password,HeadFlag,MenuRight) VALUES ('loguser',MD5('pw'),'A','{menu}')");
        var html = Browser.SignIn(Browser.Admin, "loguser", "pw").Get(Browser.Admin + "pub/logsList.aspx?Type=0");
        // A user whose rights hold only this menu sees an empty own list and no delete button,
        // while the full admin still gets the button.
        Assert.Contains("共 0 条", html);
        Assert.DoesNotContain("BtnDelete", html);
        Assert.Contains("BtnDelete", b.Get(Browser.Admin + "pub/logsList.aspx?Type=0"));
    }
}
