<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.NoticeListPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>单页管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:DataList ID="DataList1" runat="server">
        <HeaderTemplate><b>标题 文件名</b></HeaderTemplate>
        <ItemTemplate>
            <%# Eval("title") %> <%# Eval("tid") %>
            <a href="dxxxg.aspx?id=<%# Eval("id") %>">修改</a>
            <a href="shanc.aspx?id=<%# Eval("id") %>&tid=<%# Eval("tid") %>">删除</a>
        </ItemTemplate>
    </asp:DataList>
    <asp:Button ID="Button1" runat="server" Text="添加单页" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="生成全部单页" OnClick="Button2_Click" />
    </form>
</body>
</html>
