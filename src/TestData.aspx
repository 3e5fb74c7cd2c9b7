<%@ Page Language="C#" AutoEventWireup="true" Inherits="VALRELIO.Org.Web.AddOrg" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>生成组织测试数据</title></head>
<body>
<form id="Form1" runat="server">
<ext:VALRELIOResourceManager ID="ResourceManager1" runat="server" />
<p>组织类别：<asp:TextBox ID="Txt_OrgTypeName" runat="server" /> ID：<input value="1" oninput="document.getElementById('Hid_OrgType').value = this.value" /><asp:HiddenField ID="Hid_OrgType" runat="server" Value="1" /></p>
<p>父部门：<asp:TextBox ID="Txt_PDeptName" runat="server" /> ID：<input oninput="document.getElementById('Hid_PdeptId').value = this.value" /><asp:HiddenField ID="Hid_PdeptId" runat="server" /></p>
<p>部门名称：<asp:TextBox ID="Txt_DeptName" runat="server" /> 部门编码：<asp:TextBox ID="Txt_DeptCode" runat="server" />
节点类型：<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="Common">普通</asp:ListItem><asp:ListItem Value="Dummy">虚拟</asp:ListItem><asp:ListItem Value="Position">岗位</asp:ListItem></asp:DropDownList></p>
<p>业务类型：<asp:TextBox ID="Txt_DeptBizTypeName" runat="server" /> ID：<input oninput="document.getElementById('Hid_BizTypeId').value = this.value" /><asp:HiddenField ID="Hid_BizTypeId" runat="server" /></p>
<p>级别类型：<asp:TextBox ID="Txt_LevelTypeName" runat="server" /> ID：<input oninput="document.getElementById('Hid_LevelTypeId').value = this.value" /><asp:HiddenField ID="Hid_LevelTypeId" runat="server" /></p>
<p>岗位类型：<asp:TextBox ID="Txt_PostTypeName" runat="server" /><asp:HiddenField ID="Hid_PostTypeId" runat="server" /></p>
<p>部门个数：<asp:TextBox ID="Txt_Count" runat="server" />
<asp:Button ID="Button1" runat="server" Text="创建根部门" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="创建子部门" OnClick="Button2_Click" />
<asp:Button ID="Button9" runat="server" Text="删除父部门及其下级和用户" OnClick="Button9_Click" /></p>
<p>用户所在部门：<asp:TextBox ID="Txt_PDeptName0" runat="server" /> ID：<input oninput="document.getElementById('Hid_PdeptId0').value = this.value" /><asp:HiddenField ID="Hid_PdeptId0" runat="server" /></p>
<p>用户名称：<asp:TextBox ID="Txt_UserName" runat="server" /> 用户编码：<asp:TextBox ID="Txt_UserCode" runat="server" />
性别：<asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="Male">男</asp:ListItem><asp:ListItem Value="Female">女</asp:ListItem></asp:DropDownList>
用户个数：<asp:TextBox ID="Txt_Count2" runat="server" /></p>
<p><asp:Button ID="Button8" runat="server" Text="批量创建用户" OnClick="Button8_Click" />
<asp:Button ID="Button10" runat="server" Text="删除部门的用户" OnClick="Button10_Click" />
<asp:Button ID="Button12" runat="server" Text="导出全部组织数据" OnClick="Button12_Click" /></p>
</form>
</body>
</html>
