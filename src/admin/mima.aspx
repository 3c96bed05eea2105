<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.PasswordPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>旧密码：</td><td><asp:TextBox ID="TextBox1" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入旧密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入新密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>确认密码：</td><td><asp:TextBox ID="TextBox3" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox3" ErrorMessage="请确认新密码"></asp:RequiredFieldValidator>
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TextBox3" ControlToCompare="TextBox2" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator></td></tr>
        <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
