<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.RoleMainForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>角色管理</title></head>
<body>
<form id="form1" runat="server">
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
<script type="text/javascript">var HasRoleManagePermiss = <%= HasRoleManagePermiss %>;</script>
</form>
</body>
</html>
