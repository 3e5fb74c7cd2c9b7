<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.OrgDataSyncForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组织数据同步</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
</body>
</html>
