<%@ Page Language="C#" MasterPageFile="~/admin/admin.master" CodeFile="logsList.aspx.cs" Inherits="admin_Pub_logsList" Title="日志" %>
<%@ Register TagPrefix="sg" Namespace="SengGuipin" Assembly="mttShop" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<div id="proSeach" runat="server">
<asp:DropDownList ID="DropHeadFlag" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropHeadFlag_SelectedIndexChanged">
<asp:ListItem Value="0" Text="我的日志" /><asp:ListItem Value="1" Text="会员日志" /><asp:ListItem Value="2" Text="管理员日志" />
</asp:DropDownList>
关键字：<asp:TextBox ID="txtSeach" runat="server" />
日期：<input id="startdate" runat="server" type="text" /> 至 <input id="enddate" runat="server" type="text" />
<asp:Button ID="butSeach" runat="server" Text="搜索" OnClick="butSeach_Click" />
</div>
<hr id="hr1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" DataKeyField="Uid">
<Columns><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="ChkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<sg:FenYe ID="FenYe" runat="server" />
<hr id="hr2" runat="server" />
<div id="divTool" runat="server">
<asp:Button ID="BtnAll" runat="server" Text="全选" OnClick="BtnAll_Click" /> <asp:Button ID="btnInverse" runat="server" Text="反选" OnClick="btnInverse_Click" />
<asp:Button ID="BtnDelete" runat="server" Text="删除" OnClick="BtnDelete_Click" />
</div>
</asp:Content>
