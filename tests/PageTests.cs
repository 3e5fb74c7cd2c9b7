/*
 * xUnit tests that run the organisation pages, the RPC entry and the services against the
 * database, checking results through the XML the service returns. Post fills an AddOrg page's
 * WebControls fields by reflection and calls a named button handler during Load. A test can
 * therefore create, export and delete departments and users as a form post would, then find them
 * by code in the XML. Host runs once from the static constructor before any test.
 */
namespace VALRELIO.Org.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml.Linq;
    using VALRELIO.Auth.Common;
    using VALRELIO.Org.Action;
    using VALRELIO.Org.ObjectUpdateInterface;
    using VALRELIO.Org.Services;
    using VALRELIO.Org.Web;
    using VALRELIO.Runtime.Biz.Service;
    using Xunit;
    using static WebRequest;

    /// <summary>
    /// 页面与处理程序
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// xUnit creates a new PageTests for each test, so each test gets its own Service.
        /// </summary>
        private readonly Service service = new Service();

        static PageTests()
        {
            Host();
        }

        /// <summary>
        /// 回发 TestData.aspx：填写其设计文件中的控件（名称=值），在页面加载时点按钮
        /// </summary>
        private static string Post(string handler, params string[] fields)
        {
            var page = new AddOrg();
            var form = Set(page, "Form1", new HtmlForm());
            page.Controls.Add(form);
            // Every non-public instance field whose type is in System.Web.UI.WebControls gets a
            // new control with the field's name as ID, placed in the form.
            foreach (FieldInfo field in typeof(AddOrg).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType.Namespace == "System.Web.UI.WebControls"))
            {
                var control = (Control)Activator.CreateInstance(field.FieldType);
                control.ID = field.Name;
                form.Controls.Add(Set(page, field.Name, control));
            }
            // Each "name=value" is split on '=', so "Txt_Count=2" sets Txt_Count to "2"; a value
            // containing '=' keeps only its first part.
            foreach (string[] field in fields.Select(f => f.Split('=')))
            {
                object control = typeof(AddOrg).GetField(field[0], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                // A TextBox gets Text, a HiddenField gets Value, and any other control is taken as
                // a DropDownList whose only item is the value, which it reports as selected.
                if (control is TextBox)
                {
                    ((TextBox)control).Text = field[1];
                }
                else if (control is HiddenField)
                {
                    ((HiddenField)control).Value = field[1];
                }
                else
                {
                    ((DropDownList)control).Items.Add(field[1]);
                }
            }
            // The handler is called from Load because the page goes through no real postback.
            page.Load += (sender, e) => Click(page, handler);
            return new WebRequest("").Run(page).Text.ToString();
        }

        /// <summary>
        /// Reads the id attribute of the department with this code from GetDeptXml4GEPS.
        /// </summary>
        private string Id(string code)
        {
            return (string)Find(service.GetDeptXml4GEPS(), code).Attribute("id");
        }

        [Fact]
        public void TestDataMakesExportsAndDeletesDeptsAndUsers()
        {
            string code = NewCode();
            // Txt_Count=2 is expected to create roots code+"R0" and code+"R1".
            Post("Button1_Click", "Txt_OrgTypeName=默认", "Hid_OrgType=1", "Txt_DeptName=根", "Txt_DeptCode=" + code + "R", "Txt_Count=2");
            // R1 is expected directly under a ViewType element, that is, as a root.
            Assert.Equal("ViewType", Find(service.GetOrgXml(), code + "R1").Parent.Name);
            Post("Button2_Click", "Txt_PDeptName=根0", "Hid_PdeptId=" + Id(code + "R0"), "Txt_DeptName=子", "Txt_DeptCode=" + code + "C", "DropDownList1=Dummy");
            var child = Find(service.GetOrgXml(), code + "C0");
            // "1" is Dummy's position in DeptNodeType.
            Assert.Equal("1", (string)child.Attribute("node_type"));
            Assert.Equal(code + "R0", (string)child.Parent.Attribute("code"));
            string childId = Id(code + "C0");
            // Three users are expected in the child department, with is_leader True, False, True,
            // rel_type 3, and sex "1" for Female.
            Post("Button8_Click", "Txt_PDeptName0=子0", "Hid_PdeptId0=" + childId, "Txt_UserName=用户", "Txt_UserCode=" + code + "U", "Txt_Count2=3", "DropDownList2=Female");
            var rels = XElement.Parse(service.GetUserRelXml4GEPS()).Elements().Where(e => (string)e.Attribute("dept_id") == childId);
            Assert.Equal(new[] { "True", "False", "True" }, rels.Select(e => (string)e.Attribute("is_leader")));
            Assert.All(rels, e => Assert.Equal("3", (string)e.Attribute("rel_type")));
            Assert.Equal("1", (string)Find(service.GetUserXml4GEPS(), code + "U2").Attribute("sex"));

            string export = Post("Button12_Click");
            // The text is cut after the closing UserTree tag so that only the XML is parsed.
            export = export.Substring(0, export.IndexOf("</UserTree>") + "</UserTree>".Length);
            Assert.Equal(code + "C0", (string)Find(export, code + "U0").Parent.Attribute("code"));
            // ExportOrg writes to the current response, which the test reads back through
            // request.Text.
            var request = new WebRequest("");
            ServiceFactory.GetService<IImportTaskService>().ExportOrg(long.Parse(childId));
            // Exporting the child leaves out root R0 but includes the child's user U1.
            Assert.Null(Find(request.Text.ToString(), code + "R0"));
            Assert.NotNull(Find(request.Text.ToString(), code + "U1"));

            // Button10 is expected to remove the child's users but keep the child itself.
            Post("Button10_Click", "Txt_PDeptName0=子0", "Hid_PdeptId0=" + childId);
            Assert.Null(Find(service.GetUserXml4GEPS(), code + "U0"));
            Assert.NotNull(Find(service.GetOrgXml(), code + "C0"));
            // Deleting root R0 is expected to take child C0 with it while R1 stays.
            Post("Button9_Click", "Txt_PDeptName=根0", "Hid_PdeptId=" + Id(code + "R0"));
            Assert.Null(Find(service.GetOrgUnit(), code + "C0"));
            Assert.Null(Find(service.GetOrgUnit(), code + "R0"));
            Assert.NotNull(Find(service.GetOrgUnit(), code + "R1"));
        }

        [Fact]
        public void TestDataWritesTheMessageOfAnEmptyField()
        {
            string code = NewCode();
            // Each handler is expected to stop at its own missing selection and create no
            // department.
            string[] fields = { "Txt_DeptCode=" + code, "Txt_UserCode=" + code, "Hid_OrgType=1" };
            Assert.StartsWith("请选择组织类别", Post("Button1_Click", fields));
            Assert.StartsWith("请选择父部门", Post("Button2_Click", fields));
            Assert.StartsWith("请选择父部门", Post("Button8_Click", fields));
            Assert.StartsWith("请选择部门", Post("Button9_Click", fields));
            Assert.StartsWith("请选择父部门", Post("Button10_Click", fields));
            Assert.Null(Find(service.GetOrgUnit(), code + "0"));
        }

        [Fact]
        public void PasswordFormShowsTheUserAndThePasswordChanges()
        {
            string code = NewCode();
            service.InsertOrUpdateUser(new OrgUnitUpdateInfo { Code = code, Name = "张三" }, null);
            var page = new UserPasswordForm();
            var name = Set(page, "usrPwdName", new HtmlInputText());
            var userCode = Set(page, "usrPwdCode", new HtmlInputText());
            new WebRequest("userCode=" + code).Run(page);
            Assert.Equal("张三", name.Value);
            Assert.Equal(code, userCode.Value);
            var users = ServiceFactory.GetService<IUserService>();
            // The order matters: "" matches first, then fails after the change, then the new
            // password matches; an unknown code gives 1.
            Assert.Equal(0, users.ChangeUserPassWord("", "新密码", code));
            Assert.Equal(2, users.ChangeUserPassWord("", "x", code));
            Assert.Equal(0, users.ChangeUserPassWord("新密码", "x", code));
            Assert.Equal(1, users.ChangeUserPassWord("x", "y", NewCode()));
        }

        [Fact]
        public void PasswordFormSendsAnUnknownUserToTheFailurePage()
        {
            var request = new WebRequest("userCode=" + NewCode()).Run(new UserPasswordForm());
            Assert.EndsWith("UserPasswordFailure.html?oper=0", request.Context.Response.RedirectLocation);
        }

        private static Size ImageSize(string query)
        {
            // Runs the UserImage page and reads the size of the bitmap it writes.
            return new Bitmap(new MemoryStream(new WebRequest(query).Run(new UserImage()).Binary.ToArray())).Size;
        }

        [Fact]
        public void UserImageScalesTheStoredImageOrTheDefault()
        {
            long id = service.InsertOrUpdateUser(new OrgUnitUpdateInfo { Code = NewCode(), Name = "图" }, null);
            var image = new MemoryStream();
            new Bitmap(300, 400).Save(image, ImageFormat.Jpeg);
            // Stores a 300x400 JPEG as the user's image.
            OrgDb.Execute("update org_user set image = @p0 where id = @p1", image.ToArray(), id);
            // The expected width is imgHeiht divided by imgScale, truncated: 100/0.75 = 133.3
            // gives 133. The other two cases give 50/1 = 50 and 40/2 = 20.
            Assert.Equal(new Size(133, 100), ImageSize("userId=" + id + "&imgScale=0.75&imgHeiht=100"));
            // An id with no such user still yields a 50x50 picture.
            Assert.Equal(new Size(50, 50), ImageSize("userId=" + (id + 100000) + "&imgScale=1&imgHeiht=50"));
            Assert.Equal(new Size(20, 40), ImageSize("imageSrc=images/user_default.jpg&imgScale=2&imgHeiht=40"));
        }

        [Fact]
        public void ExportFileWithoutTheRightGoesToNoPermission()
        {
            var request = new WebRequest("").Run(new ExportFile());
            // With the rights configured for tests, the export page is expected to redirect to
            // NoPermission.aspx.
            Assert.Contains("NoPermission.aspx", request.Context.Response.RedirectLocation);
        }

        [Fact]
        public void NoPermissionShowsItsMessageAsText()
        {
            Assert.StartsWith("您没有权限访问该模块！", new WebRequest("").Run(new NoPermission()).Text.ToString());
            // The msg value decodes to "1 < 2 & 3" and is expected HTML-encoded in the output.
            Assert.StartsWith("1 &lt; 2 &amp; 3", new WebRequest("msg=1+%3C+2+%26+3").Run(new NoPermission()).Text.ToString());
        }

        private static T Load<T>(T page) where T : Page
        {
            new WebRequest("").Run(page);
            return page;
        }

        [Fact]
        public void FormsGetThePermissionLevelOfTheUser()
        {
            // With a dept update right and a user query right only, the expected levels are 1, 0,
            // and -1 for roles and upload.
            WithRights("VALRELIO.Org.DeptBizComp.UpdateDept,VALRELIO.Org.UserBizForm.Query", () =>
            {
                Assert.Equal(1, Load(new DeptMainForm()).HasDeptManagePermiss);
                Assert.Equal(0, Load(new UserMainForm()).HasUserManagePermiss);
                Assert.Equal(-1, Load(new RoleMainForm()).HasRoleManagePermiss);
                Assert.Equal(-1, Load(new UpLoadOrgData()).HasUpLoadDataPermiss);
            });
        }

        [Fact]
        public void RpcEntryLoadsTheActionClasses()
        {
            // getNewInstance is protected, so it is reached by reflection with NonPublic and
            // Instance binding.
            MethodInfo getNewInstance = typeof(VALRELIO.Org.Web.WebHttpHandle).GetMethod("getNewInstance", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, object> load = name => getNewInstance.Invoke(new VALRELIO.Org.Web.WebHttpHandle(), new object[] { new AuthDirectRequest { Controller = name } });
            // The configured rights are expected to lack the OrgDataFile code but include
            // UpdateDept.
            Assert.False(((ImportTaskService)load("VALRELIO.Org.Action.ImportTaskService")).HaveOrgDataFilePremission());
            Assert.True(((ActionBase)load("VALRELIO.Org.Action.ActionBase")).CheckPermisson("VALRELIO.Org.DeptBizComp.UpdateDept"));
        }
    }
}
