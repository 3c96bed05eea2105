<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.shanc" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>删除单页</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
