<%@ Page Language="C#" MasterPageFile="~/admin/admin.master" CodeFile="configsi.aspx.cs" Inherits="Admin_Configs" Title="网站设置" ValidateRequest="false" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<p><asp:HyperLink ID="titleUrl1" runat="server" Text="基本设置" /> <asp:HyperLink ID="titleUrl2" runat="server" Text="产品设置" />
<asp:HyperLink ID="titleUrl3" runat="server" Text="邮件设置" /> <asp:HyperLink ID="titleUrl4" runat="server" Text="网站公告" />
<asp:HyperLink ID="titleUrl5" runat="server" Text="积分设置" /> <asp:HyperLink ID="titleUrl6" runat="server" Text="找回密码邮件" /></p>
<div id="trTitle1" runat="server">
<p>网站标题：<asp:TextBox ID="txtwebTitle" runat="server" /></p>
<p>关 键 字：<asp:TextBox ID="txtwebKey" runat="server" /></p>
<p>网站描述：<asp:TextBox ID="txtwebDescription" runat="server" TextMode="MultiLine" /></p>
<p>网　　址：<asp:TextBox ID="txtwebUrl" runat="server" /></p>
<p>备 案 号：<asp:TextBox ID="txtwebIcp" runat="server" /></p>
<p>网站标志：<asp:Literal ID="LitwebLogo" runat="server" /> <asp:FileUpload ID="FilewebLogo" runat="server" /></p>
<p>底部信息：<textarea name="txtwebBottom" rows="3" cols="60"><asp:Literal ID="lbwebBottom" runat="server" Mode="Encode" /></textarea></p>
<p id="trTempName" runat="server">模　　板：<asp:TextBox ID="txtTempName" runat="server" /></p>
<p id="trIsQQ" runat="server"><asp:CheckBox ID="chkIsQQ" runat="server" Text="显示在线 QQ" /></p>
<p id="trIsCloseWeb" runat="server"><asp:CheckBox ID="chkIsCloseWeb" runat="server" Text="关闭网站" />
<span id="divCloseInfo" runat="server" style="display:none">关闭提示：<asp:TextBox ID="txtCloseTips" runat="server" /></span></p>
</div>
<div id="trTitle2" runat="server">
<p>产品图片宽：<asp:TextBox ID="txtproImgWidth" runat="server" /> 高：<asp:TextBox ID="txtproImgHeight" runat="server" /></p>
<p>免运费金额：<asp:TextBox ID="txtNoFreight" runat="server" /></p>
<p id="trWateUrl" runat="server"><asp:CheckBox ID="chkIsWate" runat="server" Text="图片加水印" />
<span id="divDisSty" runat="server" style="display:none">水印图片：<asp:Literal ID="LitWateUrl" runat="server" /> <asp:FileUpload ID="fileWateUrl" runat="server" /></span></p>
</div>
<div id="trTitle3" runat="server">
<p>发件邮箱：<asp:TextBox ID="txtFromEmailAddrdss" runat="server" /></p>
<p>邮箱用户：<asp:TextBox ID="txtFromEMailUserName" runat="server" /></p>
<p>邮箱密码：<asp:TextBox ID="txtFromEMailUserPsw" runat="server" TextMode="Password" />（不修改请留空）<asp:HiddenField ID="hidFromEMailUserPsw" runat="server" /></p>
<p>邮件服务器：<asp:TextBox ID="txtEMailServerAddress" runat="server" /> 端口：<asp:TextBox ID="txtMailServerPort" runat="server" /></p>
<p id="trIsMM" runat="server"><asp:CheckBox ID="chkIsMM" runat="server" Text="留言邮件通知" />
<span id="divIsMM" runat="server" style="display:none">接收邮箱：<asp:TextBox ID="txttoMessageMail" runat="server" /></span></p>
</div>
<div id="trTitle4" runat="server"><p>网站公告：<asp:TextBox ID="txtwebAnn" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p></div>
<div id="trTitle5" runat="server"><p id="trIsJifo" runat="server"><asp:CheckBox ID="chkIsJifo" runat="server" Text="启用积分" /></p></div>
<div id="trTitle6" runat="server"><p>找回密码邮件：<textarea name="txttoMailFize" rows="6" cols="60"><asp:Literal ID="lbtoMailFize" runat="server" Mode="Encode" /></textarea></p></div>
<p><asp:Button ID="btnOk" runat="server" Text="保存" OnClick="btnOk_Click" /></p>
</asp:Content>
