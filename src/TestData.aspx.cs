/*
 * Test page for creating and deleting organization data in bulk. Button1 creates root departments
 * and Button2 creates child departments. Button8 adds users to a department in one batch. Button9
 * and Button10 delete a department's data or its users, and Button12 exports with id -1. Names and
 * codes get the loop index appended, and every call goes to a service obtained from
 * ServiceFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VALRELIO.Org.Action;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Org.Services;
using VALRELIO.Org.Entities;
namespace VALRELIO.Org.Web
{
    public partial class AddOrg : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Dept dept = null;
            // The count defaults to one when Txt_Count is empty; non-numeric text makes int.Parse
            // throw.
            int c = 1;
            if (string.IsNullOrEmpty(Txt_OrgTypeName.Text))
            {
                // The message is written into the response and return skips any creation.
                Response.Write("请选择组织类别");
                Txt_OrgTypeName.Focus();
                return;
            }
            if (!string.IsNullOrEmpty(Txt_Count.Text))
            {
                c = int.Parse(Txt_Count.Text);
            }
            for (int i = 0; i < c; i++)
            {
                dept = new Dept();
                // Appends the index: name Dept with a count of 3 gives Dept0, Dept1, Dept2, and
                // codes follow the same pattern.
                dept.Name = Txt_DeptName.Text + i;
                dept.Code = Txt_DeptCode.Text + i;
                dept.NodeType = DeptNodeType.Common;
                // Root departments get a group whose view type id comes from Hid_OrgType; a
                // non-numeric value throws here.
                dept.DeptGroup = new DeptGroup() { ViewType = new ViewType { Id = int.Parse(Hid_OrgType.Value) } };
                dept.UnitBizTypeId = Hid_BizTypeId.Value;
                dept.UnitLevelTypeId = Hid_LevelTypeId.Value;
                deptService.CreateDeptRoot(dept);
            }


        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            Dept dept = null;
            int c = 1;
            if (string.IsNullOrEmpty(Txt_PDeptName.Text))
            {
                Response.Write("请选择父部门");
                Txt_PDeptName.Focus();
                return;
            }
            if (!string.IsNullOrEmpty(Txt_Count.Text))
            {
                c = int.Parse(Txt_Count.Text);
            }
            for (int i = 0; i < c; i++)
            {
                dept = new Dept();
                dept.Name = Txt_DeptName.Text + i;
                dept.Code = Txt_DeptCode.Text + i;
                // Any value other than Common or Dummy, including an empty selection, becomes
                // Position.
                if (DropDownList1.SelectedValue.Equals("Common"))
                {
                    dept.NodeType = DeptNodeType.Common;
                }
                else if (DropDownList1.SelectedValue.Equals("Dummy"))
                {
                    dept.NodeType = DeptNodeType.Dummy;
                }
                else
                {
                    dept.NodeType = DeptNodeType.Position;
                }
                // Children are attached by parent id only; unlike root creation, no DeptGroup is
                // set.
                dept.ParentNodeId = long.Parse(Hid_PdeptId.Value);
                dept.UnitBizTypeId = Hid_BizTypeId.Value;
                dept.UnitLevelTypeId = Hid_LevelTypeId.Value;
                deptService.AddChildDept(dept);
            }

        }

        protected void Button8_Click(object sender, EventArgs e)
        {
            var userRelService = ServiceFactory.GetService<IUserRelService>();
            UserRel userRel = null;
            int c = 1;
            if (string.IsNullOrEmpty(Txt_PDeptName0.Text))
            {
                Response.Write("请选择父部门");
                Txt_PDeptName0.Focus();
                return;
            }
            // The parent is loaded once before the loop, and its NodeType decides every user's
            // RelType below.
            var dept= this.deptService.GetEntity(long.Parse(Hid_PdeptId0.Value));
            if (!string.IsNullOrEmpty(Txt_Count2.Text))
            {
                c = int.Parse(Txt_Count2.Text);
            }
            int i = 0;
            List<UserRel> userRelList = new List<UserRel>();
            
            for (; i < c; i++)
            {
                userRel = new UserRel();
                User user = new User();
                user.Name = Txt_UserName.Text + i;
                user.Code = Txt_UserCode.Text + i;
                // Any selection other than Male becomes Female.
                user.Sex = DropDownList2.SelectedValue.Equals("Male") ? Gender.Male : Gender.Female;
                // The relation's Dept is a new object carrying only the id, while user.Dept holds
                // the loaded entity.
                userRel.Dept = new Dept();
                userRel.Dept.DeptId = long.Parse(Hid_PdeptId0.Value);
                user.Dept = dept;
                userRel.User = user;
                // RelType is 1 for a Common department and 3 for any other node type.
                userRel.RelType = dept.NodeType.Equals(DeptNodeType.Common) ? 1 : 3;
                // Even indices become leaders: a count of 3 makes users 0 and 2 leaders and user 1
                // not.
                if (i % 2 == 0)
                {
                    userRel.IsLeader = true;
                }
                else
                {
                    userRel.IsLeader = false;
                }
                userRelList.Add(userRel);
              
            }
            // All relations are sent in a single batch call after the loop finishes building them.
            userRelService.AddUserBatch(userRelList.ToArray(), 3, false);
        }

        protected void Button9_Click(object sender, EventArgs e)
        {
            // Button9 reuses the parent selector from Button2 to pick the department to delete.
            if (string.IsNullOrEmpty(Txt_PDeptName.Text))
            {
                Response.Write("请选择部门");
                Txt_PDeptName.Focus();
                return;
            }
            IDeptService deptServices = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Org.Services.IDeptService>();
            deptServices.DelDeptsAndUser(long.Parse(Hid_PdeptId.Value));
        }

        protected void Button10_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Txt_PDeptName0.Text))
            {
                Response.Write("请选择父部门");
                Txt_PDeptName0.Focus();
                return;
            }
            IUserRelService userRelServices = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Org.Services.IUserRelService>();
            // Deletes the users under the department chosen in the second selector, not the one
            // used by Button9.
            userRelServices.DeleteUsersByDeptId(long.Parse(Hid_PdeptId0.Value));
        }

        //导出数据
        protected void Button12_Click(object sender, EventArgs e)
        {
            // Passes -1 as the department id, whereas ExportFile takes the id from the request.
            ServiceFactory.GetService<IImportTaskService>().ExportOrg(-1);
        }

        /// <summary>
        /// The initializer runs when the page object is constructed, before any handler, so every
        /// click handler can use it.
        /// </summary>
        IDeptService deptService = ServiceFactory.GetService<IDeptService>();
    }
}
