/*
 * Code-behind for the trust status page; HasTrustManagePermiss stays 1 because Page_Load never
 * changes it.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using VALRELIO.Org.Action;

    public partial class TrustOrgStatus : Page
    {
        public int HasTrustManagePermiss = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
