<%@ Page Language="C#" CodeFile="Pub_Tree_Info.aspx.cs" Inherits="Admin_Pub_Pub_Tree_Info" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>菜单管理</title><script src="tree.js"></script></head>
<body>
<form id="form1" runat="server">
<p><asp:HyperLink ID="hy_add" runat="server" Text="添加菜单" /> <asp:HyperLink ID="hy_list" runat="server" Text="菜单列表" /></p>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
    OnRowDataBound="GridView1_RowDataBound" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
<Columns><asp:TemplateField><ItemTemplate>
<asp:Panel ID="Panel1" runat="server" CssClass="mtlitem">
<asp:Image ID="Image1" runat="server" ImageUrl="plus.svg" AlternateText="+" />
<asp:Literal ID="LitUid" runat="server" Text='<%# Eval("Uid") %>' /> <%# Eval("MenuName") %>
<asp:HyperLink ID="hy_add" runat="server" Text="添加下级" /> <asp:HyperLink ID="hy_edit" runat="server" Text="编辑" />
<asp:LinkButton ID="hy_delete" runat="server" CommandName="Select" Text="删除" />
</asp:Panel>
<asp:Panel ID="DistrictPanel" runat="server" style="display:none" />
</ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
</form>
</body>
</html>
