/*
 * Writes the msg parameter, or a default no-permission text when it is absent, HTML-encoded as the
 * page body.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class NoPermission : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string msg = Request.Params["msg"] != null ? Request.Params["msg"] : "您没有权限访问该模块！";
            Response.Write(HttpUtility.HtmlEncode(msg));
        }
    }
}
