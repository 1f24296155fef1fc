<%@ Page Language="C#" Inherits="Admin_FrameMain" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>mttShop 后台登录</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Literal ID="LitUser" runat="server" /></p>
<p style="color:red"><asp:Literal ID="LitMsg" runat="server" /></p>
<p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
<p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
<p><a href="pub/Configs.aspx">网站设置</a> | <a href="pub/logsList.aspx?Type=0">我的日志</a> | <a href="pub/logsList.aspx?Type=1">会员日志</a> | <a href="pub/logsList.aspx?Type=2">管理员日志</a></p>
</form>
</body>
</html>
