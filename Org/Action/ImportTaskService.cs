/*
 * Action class for organisation data files: it checks the OrgDataFile right and sends
 * DataService's department and user tree as a downloaded XML file.
 */
namespace VALRELIO.Org.Action
{
    using System.Web;
    using VALRELIO.Org.Services;

    /// <summary>
    /// 组织数据导入导出
    /// </summary>
    public class ImportTaskService : ActionBase, IImportTaskService
    {
        /// <summary>
        /// 是否有导入导出组织数据的权限
        /// </summary>
        public bool HaveOrgDataFilePremission()
        {
            return CheckPermisson("VALRELIO.Org.ImportTask.OrgDataFile");
        }

        public void ExportOrg(long deptId)
        {
            // Needs a current HTTP context, and the right is not checked here because
            // HaveOrgDataFilePremission is a separate call.
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops any buffered page output, so the file starts with the XML.
            response.Clear();
            response.ContentType = "text/xml";
            response.AddHeader("Content-Disposition", "attachment; filename=OrgData.xml");
            response.Write(VALRELIO.Org.DataService.DataService.Instance.GetUserTree(deptId));
            response.Flush();
            // 下载只含XML，不再输出页面
            response.SuppressContent = true;
        }
    }
}
