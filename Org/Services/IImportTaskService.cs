namespace VALRELIO.Org.Services
{
    /// <summary>
    /// 组织数据导入导出服务
    /// </summary>
    public interface IImportTaskService
    {
        /// <summary>
        /// 把部门（-1：全部）下的组织数据作为XML文件输出到当前响应
        /// </summary>
        void ExportOrg(long deptId);
    }
}
