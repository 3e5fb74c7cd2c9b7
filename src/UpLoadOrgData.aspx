<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.UpLoadOrgData" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导入导出组织数据</title></head>
<body>
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
<script type="text/javascript">var HasUpLoadDataPermiss = <%= HasUpLoadDataPermiss %>;</script>
</body>
</html>
