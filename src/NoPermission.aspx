<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.NoPermission" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>没有权限</title></head>
<body>
<form id="form1" runat="server"></form>
</body>
</html>
