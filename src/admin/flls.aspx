<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.PendingArticleListPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>审核投稿</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:DataList ID="DataList1" runat="server">
        <HeaderTemplate><b>编号 标题 类别 时间</b></HeaderTemplate>
        <ItemTemplate>
            <%# Eval("id") %> <%# Eval("title") %> <%# Eval("leibie") %> <%# Eval("sj") %>
            <a href="flsh.aspx?id=<%# Eval("id") %>">审核</a>
            <a href="CategoryDeletePage.aspx?id=<%# Eval("id") %>">删除</a>
        </ItemTemplate>
    </asp:DataList>
    共<asp:Label ID="Label1" runat="server"></asp:Label>页 第<asp:Label ID="Label2" runat="server"></asp:Label>页
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">首页</asp:LinkButton>
    <asp:LinkButton ID="LinkButton2" runat="server" OnClick="LinkButton2_Click">上一页</asp:LinkButton>
    <asp:LinkButton ID="LinkButton3" runat="server" OnClick="LinkButton3_Click">下一页</asp:LinkButton>
    <asp:LinkButton ID="LinkButton4" runat="server" OnClick="LinkButton4_Click">尾页</asp:LinkButton>
    </form>
</body>
</html>
