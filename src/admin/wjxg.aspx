<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" Inherits="jiazheng.admin.FileEditPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>文件修改</title>
</head>
<body>
    <form id="form1" runat="server">
    文件路径：<asp:TextBox ID="TextBox1" runat="server" Width="300px"></asp:TextBox>（如 detmb.htm）
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入文件路径"></asp:RequiredFieldValidator>
    <asp:Button ID="Button1" runat="server" Text="读取" OnClick="Button1_Click" /><br />
    <asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="25" Columns="100"></asp:TextBox><br />
    <asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" />
    </form>
</body>
</html>
