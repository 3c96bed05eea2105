<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiazheng.admin.shanchu" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>删除信息</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
