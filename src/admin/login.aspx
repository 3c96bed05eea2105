<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>用户名：</td><td><asp:TextBox ID="TextBox1" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入用户名"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>验证码：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="60px"></asp:TextBox>
            <asp:Label ID="Label1" runat="server"></asp:Label>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox3" ErrorMessage="请输入验证码"></asp:RequiredFieldValidator></td></tr>
        <tr><td colspan="2"><asp:Label ID="Label2" runat="server"></asp:Label></td></tr>
        <tr><td colspan="2">
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="images/blank.gif" Width="60px" Height="22px" AlternateText="登录" ToolTip="登录" OnClick="ImageButton1_Click" />
            <asp:ImageButton ID="ImageButton2" runat="server" ImageUrl="images/blank.gif" Width="60px" Height="22px" AlternateText="重置" ToolTip="重置" CausesValidation="false" OnClientClick="document.forms[0].reset();return false;" />
        </td></tr>
    </table>
    </form>
</body>
</html>
