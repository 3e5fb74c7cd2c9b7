<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.UserPasswordForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form method="post" action="password/ChangeForm.aspx">
用户名：<input type="text" id="usrPwdName" runat="server" readonly="readonly" /><br />
用户编码：<input type="text" id="usrPwdCode" runat="server" readonly="readonly" /><br />
原密码：<input type="password" name="usrOldPassword" /><br />
新密码：<input type="password" name="newPassword1" /><br />
<input type="submit" value="修改" />
</form>
</body>
</html>
