<%@ Page Language="C#" CodeFile="Pub_Tree_GetChild.aspx.cs" Inherits="Admin_Pub_Pub_Tree_GetChild" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><script src="tree.js"></script></head>
<body style="margin:0 0 0 24px">
<form id="form1" runat="server">
<asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
    OnRowDataBound="GridView2_RowDataBound" OnSelectedIndexChanged="GridView2_SelectedIndexChanged">
<Columns><asp:TemplateField><ItemTemplate>
<asp:Panel ID="Panel2" runat="server" CssClass="mtlitem disitem">
<asp:Image ID="Image1" runat="server" ImageUrl="plus.svg" AlternateText="+" />
<asp:Literal ID="LitUid" runat="server" Text='<%# Eval("Uid") %>' /> <%# Eval("MenuName") %>
<asp:HyperLink ID="hy_add" runat="server" Text="添加下级" /> <asp:HyperLink ID="hy_edit" runat="server" Text="编辑" />
<asp:LinkButton ID="hy_delete" runat="server" CommandName="Select" Text="删除" />
</asp:Panel>
<asp:Panel ID="ChlidPanel" runat="server" style="display:none" />
</ItemTemplate></asp:TemplateField></Columns>
</asp:GridView>
</form>
</body>
</html>
