<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.DeptMainForm" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>部门管理</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
<script type="text/javascript">var HasDeptManagePermiss = <%= HasDeptManagePermiss %>;</script>
</body>
</html>
