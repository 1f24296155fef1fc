<%@ Page Language="C#" CodeFile="Pub_Tree_Edit.aspx.cs" Inherits="Admin_Pub_Pub_Tree_Edit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>菜单编辑</title></head>
<body>
<form id="form1" runat="server">
<p><asp:HyperLink ID="hy_add" runat="server" Text="添加菜单" /> <asp:HyperLink ID="hy_list" runat="server" Text="菜单列表" /></p>
<asp:HiddenField ID="hidParentID" runat="server" /><asp:HiddenField ID="hidproId" runat="server" /><asp:HiddenField ID="hidproBackId" runat="server" />
<p>上级菜单：<asp:Literal ID="LitMenuName" runat="server" /></p>
<p>菜单名称：<asp:TextBox ID="txtMenuName" runat="server" /></p>
<p>链接地址：<asp:TextBox ID="txtMenuUrl" runat="server" /></p>
<p>排　　序：<asp:TextBox ID="txtSort" runat="server" Text="0" /></p>
<p>显示类型：<asp:DropDownList ID="DropshowType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropshowType_SelectedIndexChanged" /></p>
<p id="trFieldName" runat="server">字 段 名：<asp:TextBox ID="txtFieldName" runat="server" /></p>
<p id="trTempName" runat="server">模 板 名：<asp:TextBox ID="txtTempName" runat="server" /></p>
<p><asp:CheckBox ID="chkIsShow" runat="server" Text="显示" Checked="true" /> <asp:CheckBox ID="chkIsLock" runat="server" Text="锁定" />
<asp:CheckBox ID="chkIsAdmin" runat="server" Text="管理员菜单" /> <asp:CheckBox ID="chkIsUser" runat="server" Text="会员菜单" /></p>
<div id="divUpdatePurview" runat="server" style="display:none">管理员菜单：保存后请在管理员的权限中勾选本菜单。</div>
<div id="divMemberMenu" runat="server" style="display:none">会员链接：<asp:TextBox ID="txtDisUrl" runat="server" /></div>
<p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></p>
</form>
</body>
</html>
