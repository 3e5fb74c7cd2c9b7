/*
 * Page for uploading organization data that only computes a permission flag. The import task
 * service's data file check lowers HasUpLoadDataPermiss from its default of 1 to -1. There is no 0
 * level like the one on the management pages.
 */
namespace VALRELIO.Org.Web
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using VALRELIO.Org.Action;

    public partial class UpLoadOrgData : Page
    {
        /// <summary>
        /// 是否有导入导出组织数据权限
        /// 1：有权限
        /// -1：没有权限
        /// </summary>
        public int HasUpLoadDataPermiss = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //验证是否有导入导出组织数据的权限
            if (!new ImportTaskService().HaveOrgDataFilePremission())
            {
                HasUpLoadDataPermiss = -1;
                return;
            }
 
            
        }
    }
}
