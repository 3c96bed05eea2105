<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.ArticleGeneratorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成静态页</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Button ID="Button3" runat="server" Text="生成首页" OnClick="Button3_Click" /></p>
    <p>类别：<asp:DropDownList ID="DropDownList1" runat="server">
        <asp:ListItem Value="jzzx">家政资讯</asp:ListItem>
        <asp:ListItem Value="jzzs">家政知识</asp:ListItem>
        <asp:ListItem Value="jzfw">家政服务</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="Button2" runat="server" Text="生成列表页" OnClick="Button2_Click" />
    <asp:Button ID="Button1" runat="server" Text="生成全部内容页" OnClick="Button1_Click" /></p>
    <p>最新 <asp:TextBox ID="TextBox1" runat="server" Width="50px"></asp:TextBox> 条
    <asp:Button ID="Button4" runat="server" Text="生成内容页" OnClick="Button4_Click" /></p>
    <p>编号从 <asp:TextBox ID="TextBox2" runat="server" Width="50px"></asp:TextBox> 到 <asp:TextBox ID="TextBox3" runat="server" Width="50px"></asp:TextBox>
    <asp:Button ID="Button5" runat="server" Text="生成内容页" OnClick="Button5_Click" /></p>
    <asp:GridView ID="GridView1" runat="server"></asp:GridView>
    </form>
</body>
</html>
