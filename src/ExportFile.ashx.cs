/*
 * Handles requests to export organization data for the department id given in deptId, but only
 * after the import task service's data file permission check passes. Any exception, including a
 * missing or non-numeric deptId, redirects to NoPermission.aspx with an error message.
 */
using System;
using System.Web;
using VALRELIO.Org.Action;

namespace VALRELIO.Org.Web
{
    using VALRELIO.Org.Services;

    /// <summary>
    /// ExportFile 的摘要说明
    /// </summary>
    public class ExportFile : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                if (!new ImportTaskService().HaveOrgDataFilePremission())
                {
                    // Passing false lets the response run on, so the explicit return is what stops
                    // the export from running.
                    context.Response.Redirect("NoPermission.aspx", false);
                    return;
                }

                string deptId = context.Request.Params["deptId"];
                VALRELIO.Runtime.Biz.Service.ServiceFactory.GetService<IImportTaskService>().ExportOrg(long.Parse(deptId));

            }
            catch (Exception)
            {
                context.Response.Redirect("NoPermission.aspx?msg=导出组织数据出误。");
            }
        }
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
