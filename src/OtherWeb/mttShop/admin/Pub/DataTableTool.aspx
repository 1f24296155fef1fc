<%@ Page Language="C#" CodeFile="DataTableTool.aspx.cs" Inherits="admin_Pub_DataTableTool" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>数据库备份</title></head>
<body>
<form id="form1" runat="server">
<p><a href="../FrameMain.aspx">后台首页</a></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="Name">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="ChkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="Name" HeaderText="备份文件" />
<asp:BoundColumn DataField="Size" HeaderText="大小（字节）" />
<asp:BoundColumn DataField="Time" HeaderText="时间" />
</Columns>
</asp:DataGrid>
<p><asp:Button ID="BtnAll" runat="server" Text="全选" OnClick="BtnAll_Click" /> <asp:Button ID="btnInverse" runat="server" Text="反选" OnClick="btnInverse_Click" />
<asp:Button ID="BtnInsert" runat="server" Text="备份" OnClick="BtnInsert_Click" /> <asp:Button ID="BtnEdit" runat="server" Text="还原" OnClick="BtnEdit_Click" />
<asp:Button ID="BtnDelete" runat="server" Text="删除" OnClick="BtnDelete_Click" /></p>
</form>
</body>
</html>
