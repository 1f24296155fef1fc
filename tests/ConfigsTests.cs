/*
 * Tests the configuration page of the admin site. It checks which single tab row a type query
 * shows, that a web.config switch hides a tab, that saving changes only the posted columns and
 * writes one log entry, and that uploads are type-checked and then served back. F is the naming
 * prefix ASP.NET gives controls inside the content placeholder.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ConfigsTests
{
    const string F = "ctl00$ContentPlaceHolder1$";
    readonly Browser b = Browser.SignIn(Browser.Admin);

    /// <summary>
    /// COUNT(*) comes back from MySqlConnector as a boxed long, hence the cast.
    /// </summary>
    static long Logs() => (long)Db.Scalar("SELECT COUNT(*) FROM System_Log WHERE LogContent='修改网站基本设定' AND UserName='admin'");

    [Theory]
    [InlineData("3", "trTitle3")]
    [InlineData("9", "trTitle1")]
    [InlineData("x", "trTitle1")]
    public void TheTabShownFollowsType(string type, string tab)
    {
        var html = b.Get(Browser.Admin + "pub/Configs.aspx?type=" + type);
        // An unknown number ("9") or a non-number ("x") falls back to trTitle1. The next assert
        // makes sure only one tab row is rendered.
        Assert.Equal(tab, Regex.Match(html, "_(trTitle\\d)\"").Groups[1].Value);
        Assert.Single(Regex.Matches(html, "_trTitle\\d\""));
    }

    [Fact]
    public void ASwitchSetToFalseHidesItsTab()
    {
        var config = Path.Combine(AppContext.BaseDirectory, "../../../../src/web.config");
        var text = File.ReadAllText(config);
        try
        {
            File.WriteAllText(config, text.Replace("\"webBase_webAnn\" value=\"true\"", "\"webBase_webAnn\" value=\"false\""));
            string html = null;
            // ASP.NET restarts the application when web.config changes. The loop therefore retries
            // up to 30 times, a second apart, with a fresh sign-in each time, until tab 4 is gone
            // and tab 5 is shown.
            for (int i = 0; i < 30 && (html == null || html.Contains("titleUrl4") || !html.Contains("titleUrl5")); i++, Thread.Sleep(1000))
                html = Browser.SignIn(Browser.Admin).Get(Browser.Admin + "pub/Configs.aspx?type=1");
            Assert.DoesNotContain("titleUrl4", html);
            Assert.Contains("titleUrl5", html);
        }
        finally
        {
            // Puts the original file back even when an assert fails. The pause lets the site
            // reload before the next test.
            File.WriteAllText(config, text);
            Thread.Sleep(3000);
        }
    }

    [Fact]
    public void SaveChangesTheRowKeepsWhatIsNotPostedAndLogsIt()
    {
        Db.Scalar("UPDATE webBase SET webLogo='upload/old.png', WateUrl='images/wate.png', FromEMailUserPsw='secret', toMessageMail='a@b.c'");
        long logs = Logs();
        b.Get(Browser.Admin + "pub/Configs.aspx?type=1");
        b.Post(F + "btnOk", F + "txtwebTitle", "新标题", "txtwebBottom", "<b>底部</b>", F + "chkIsQQ", "on");
        Assert.EndsWith("Configs.aspx?type=1", b.Url.ToString());
        // Logo, watermark, mail password and mail address were set above and are not posted, so
        // they must come back unchanged next to the posted title, bottom text and IsQQ = 1.
        Assert.Equal("新标题|底部|1|upload/old.png|images/wate.png|secret|a@b.c",
            Db.Scalar("SELECT CONCAT_WS('|',webTitle,webBottom,IsQQ,webLogo,WateUrl,FromEMailUserPsw,toMessageMail) FROM webBase"));
        Assert.Equal(logs + 1, Logs());
        Assert.Contains(">底部</textarea>", b.Html);
    }

    [Fact]
    public void UploadsAreCheckedAndStored()
    {
        b.Get(Browser.Admin + "pub/Configs.aspx?type=2");
        b.Post(F + "btnOk", (F + "fileWateUrl", "wate.txt", new byte[] { 1, 2 }));
        Assert.Contains("图片上传失败，错误原因：\\n只能上传", b.Html);

        b.Get(Browser.Admin + "pub/Configs.aspx?type=1");
        b.Post(F + "btnOk", (F + "FilewebLogo", "logo.png", new byte[] { 7, 8, 9 }));
        var logo = (string)Db.Scalar("SELECT webLogo FROM webBase");
        Assert.Matches(@"^upload/\d+\.png$", logo);
        Assert.Contains("<img src=\"/" + logo + "\"", b.Html);
        // The bytes 7, 8 and 9 are the characters \a, \b and \t, so the served file must equal the
        // uploaded content byte for byte.
        Assert.Equal("\a\b\t", b.Get("/" + logo));
    }
}
