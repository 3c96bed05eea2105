<%@ Application Language="C#" Inherits="jiazheng.Global" %>
