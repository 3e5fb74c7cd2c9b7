/*
 * Looks up the user named by the userCode query value and fills the name and code inputs for the
 * password form. An unknown code redirects to the failure page with oper=0.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using VALRELIO.Org.Action;
    using VALRELIO.Org.Services;

    public partial class UserPasswordForm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The code is trimmed; when the parameter is missing, null is passed to GetUserByCode.
            string userCode = Request["userCode"] != null ? Request["userCode"].Trim() : null;

            IUserService userService = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Org.Services.IUserService>();
            VALRELIO.Org.Entities.User user = userService.GetUserByCode(userCode);
            if (user != null)
            {
                usrPwdName.Value = user.Name;
                usrPwdCode.Value = user.Code;
            }
            else
            {
               Response.Redirect("UserPasswordFailure.html?oper=0");
            }
        }

    }
}
