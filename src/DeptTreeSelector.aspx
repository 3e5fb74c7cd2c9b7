<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.DeptTreeSelector" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择部门</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
</body>
</html>
