/*
 * Admin login page. On a button click it looks the user up by name and the MD5 of the entered
 * password. On success it keeps the user id in Session, and keeps the menu rights and the user
 * name through clsCookie, which also stores them in Session. At pre-render it reads the user name
 * back to show who is logged in.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using SengGuipin;

/// <summary>
/// 后台入口 admin/FrameMain.aspx（两个站点共用）：管理员登录
/// </summary>
public class Admin_FrameMain : conn
{
    protected TextBox txtUserName, txtPassword;
    protected Literal LitMsg, LitUser;
    clsCookie cookie = new clsCookie();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The no-permission message shows only on the first load with Err=2, not on postbacks.
        if (!IsPostBack && Request.QueryString["Err"] == "2")
            LitMsg.Text = "您没有访问该页面的权限，请用有权限的帐号登录！";
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // The name is trimmed but the password is passed as typed, so any leading or trailing
        // spaces in it count.
        DataTable dtb = clsDB.GetTable("Login", "SELECT Uid,UserName,MenuRight FROM UserInfo WHERE UserName=@p0 AND password=MD5(@p1)",
            txtUserName.Text.Trim(), txtPassword.Text);
        if (dtb.Rows.Count == 0)
        {
            LitMsg.Text = "用户名或密码错误！";
            return;
        }
        // Only the first matching row is used.
        Session["LoginUid"] = dtb.Rows[0]["Uid"];
        cookie.CkeSession["LoginMemuRight"] = dtb.Rows[0]["MenuRight"].ToString();
        cookie.CkeSession["LoginUserName"] = dtb.Rows[0]["UserName"].ToString();
        LitMsg.Text = "登录成功！";
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        // PreRender runs after the click handler, so a login made in this request already shows
        // here.
        string name = cookie.CkeSession["LoginUserName"];
        LitUser.Text = name == null ? "未登录" : "当前用户：" + name;
    }
}
