/*
 * Tests backup, restore and delete on the shop site's data table page. Each backup is made by
 * posting the insert button and is found as the one new 14-digit .sql name in the page. Restoring
 * the first backup must bring back the title changed after it was taken.
 */
using System.Text.RegularExpressions;
using Xunit;

public class BackupTests
{
    readonly Browser b = Browser.SignIn(Browser.Shop);

    string BackUp()
    {
        var before = Regex.Matches(b.Html, @"\d{14}\.sql").Select(m => m.Value).ToList();
        b.Post("BtnInsert");
        // Single() throws unless exactly one new name appeared, so a failed or duplicate backup
        // stops the test here.
        return Regex.Matches(b.Html, @"\d{14}\.sql").Select(m => m.Value).Except(before).Single();
    }

    // The check box of the row that shows the file.
    string Check(string file) => Regex.Match(b.Html, "name=\"([^\"]*ChkSelect)\"[^\n]*<td>" + file + "<").Groups[1].Value;

    [Fact]
    public void BackUpRestoreAndDeleteBackups()
    {
        b.Get(Browser.Shop + "Pub/DataTableTool.aspx");
        var title = Db.Scalar("SELECT webTitle FROM webBase");
        var first = BackUp();
        Db.Scalar("UPDATE webBase SET webTitle='还原前的标题'");
        // More than a second passes so that the second backup's 14-digit name differs from the
        // first's; otherwise Except would find nothing new.
        Thread.Sleep(1100);
        var second = BackUp();

        b.Post("BtnEdit", Check(first), "on");
        Assert.Contains("还原成功！", b.Html);
        Assert.Equal(title, Db.Scalar("SELECT webTitle FROM webBase"));

        b.Post("BtnDelete", Check(first), "on");
        Assert.DoesNotContain(first, b.Html);
        Assert.Contains(second, b.Html);
        b.Post("BtnEdit");
        Assert.Contains("请选择需要还原的备份", b.Html);
    }
}
