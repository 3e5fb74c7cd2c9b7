/*
 * Code-behind for the department tree selector page; its load handler does nothing.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;


    public partial class DeptTreeSelector : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
