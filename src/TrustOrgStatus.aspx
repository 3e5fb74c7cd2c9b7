<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.TrustOrgStatus" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>互信组织状态</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
</body>
</html>
