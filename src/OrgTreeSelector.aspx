<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.OrgTreeSelector" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择组织</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
</body>
</html>
