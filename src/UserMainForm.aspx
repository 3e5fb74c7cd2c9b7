<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.UserMainForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户管理</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
<script type="text/javascript">var HasUserManagePermiss = <%= HasUserManagePermiss %>;</script>
</body>
</html>
