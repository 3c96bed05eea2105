<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.ArticlePublishPage" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>信息投稿</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>标题：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="400px"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入标题"></asp:RequiredFieldValidator></td></tr>
        <tr><td>描述：</td><td><asp:TextBox ID="TextBox2" runat="server" Width="400px"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入描述"></asp:RequiredFieldValidator></td></tr>
        <tr><td>关键字：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="400px"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox3" ErrorMessage="请输入关键字"></asp:RequiredFieldValidator></td></tr>
        <tr><td>类别：</td><td><asp:DropDownList ID="DropDownList1" runat="server">
            <asp:ListItem Value="jzzx">家政资讯</asp:ListItem>
            <asp:ListItem Value="jzzs">家政知识</asp:ListItem>
            <asp:ListItem Value="jzfw">家政服务</asp:ListItem>
        </asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="DropDownList1" ErrorMessage="请选择类别"></asp:RequiredFieldValidator></td></tr>
        <tr><td>内容：</td><td><asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" Rows="15" Columns="80"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="TextBox4" ErrorMessage="请输入内容"></asp:RequiredFieldValidator></td></tr>
        <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
