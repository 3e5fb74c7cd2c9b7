/*
 * Works out a three-level permission flag for the user management page. It is 1 when the user may
 * update users, 0 when they may only query, and -1 when they may do neither.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class UserMainForm : Page
    {
        public int HasUserManagePermiss = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否有用户管理权限
            var comm = new VALRELIO.Org.Action.ActionBase();
            //验证是修改及浏览权限
            //1：有权限，0：没有修改权限，-1：连浏览权限也没有
            if (!comm.CheckPermisson("VALRELIO.Org.UserBizForm.UpdateUser"))
            {
                HasUserManagePermiss = 0;
                // The query check runs only after the update check fails, so update rights alone
                // yield 1.
                if (!comm.CheckPermisson("VALRELIO.Org.UserBizForm.Query"))
                {
                    HasUserManagePermiss = -1;
                }
            }
        }
    }
}
