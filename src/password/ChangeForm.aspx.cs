/*
 * Handles the password change post by passing the old password, the new password and the user code
 * to the user service. It redirects to the success page when the service returns 0 and to the
 * failure page otherwise. The query string carries oper=1, the user code and the error code.
 */
namespace VALRELIO.Org.Web.password
{
    using System;
    using VALRELIO.Org.Action;
    using VALRELIO.Org.Services;


    public class ChangeForm : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.ContentType = "text/plain";
            string userCode = Request.Form["usrPwdCode"];
            string oldPassword = Request.Form["usrOldPassword"];
            string newPassword = Request.Form["newPassword1"];
            IUserService userService = VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<VALRELIO.Org.Services.IUserService>();
            int err = userService.ChangeUserPassWord(oldPassword, newPassword, userCode);
            // For example, an error code of 0 gives
            // UserPasswordSuccess.html?oper=1&usrCode=...&errCode=0.
            string nextUrl = err == 0 ? "UserPasswordSuccess.html" : "UserPasswordFailure.html";
            Response.Redirect(nextUrl + "?oper=1" + "&usrCode=" + userCode + "&errCode=" + err);
        }
    }
}
