/*
 * Signs in to both sites, checking that the right password shows the user and a wrong one is
 * refused.
 */
using Xunit;

public class SignInTests
{
    [Theory]
    [InlineData(Browser.Admin)]
    [InlineData(Browser.Shop)]
    public void SignInAcceptsTheRightPasswordOnly(string site)
    {
        Assert.Contains("当前用户：admin", Browser.SignIn(site).Html);
        var refused = Browser.SignIn(site, "admin", "wrong");
        Assert.Contains("用户名或密码错误", refused.Html);
        Assert.Contains("未登录", refused.Html);
    }
}
