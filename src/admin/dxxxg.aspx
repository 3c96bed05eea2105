<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="jiazheng.admin.NoticeEditPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改单页</title>
</head>
<body>
    <form id="form1" runat="server">
    <table>
        <tr><td>标题：</td><td><asp:TextBox ID="TextBox1" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td>关键字：</td><td><asp:TextBox ID="TextBox2" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td>内容：</td><td><onfly:Editor ID="Editor1" runat="server" /></td></tr>
        <tr><td>描述：</td><td><asp:TextBox ID="TextBox4" runat="server" Width="400px"></asp:TextBox></td></tr>
        <tr><td>文件名：</td><td><asp:TextBox ID="TextBox5" runat="server"></asp:TextBox>.htm
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox5" ErrorMessage="请输入文件名"></asp:RequiredFieldValidator>
            <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="TextBox5" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="文件名已存在"></asp:CustomValidator>
            <asp:CheckBox ID="CheckBox1" runat="server" Text="修改文件名" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
