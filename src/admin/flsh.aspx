<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="jiazheng.admin.ArticleReviewPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>审核投稿</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>标题：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td>类别：</td><td><asp:DropDownList ID="DropDownList1" runat="server">
            <asp:ListItem Value="jzzx">家政资讯</asp:ListItem>
            <asp:ListItem Value="jzzs">家政知识</asp:ListItem>
            <asp:ListItem Value="jzfw">家政服务</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr><td>内容：</td><td><onfly:Editor ID="Editor1" runat="server" /></td></tr>
        <tr><td>描述：</td><td><asp:TextBox ID="TextBox2" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td>关键字：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="审核通过" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="删除" OnClick="Button2_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
