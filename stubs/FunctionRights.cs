// 替代品：代替平台的登录与权限服务（VALRELIO.Auth.Common），不重建登录；当前用户的功能权限取自配置项 FunctionRights。
namespace VALRELIO.Auth.Common
{
    using System;
    using System.Configuration;
    using System.Linq;

    /// <summary>
    /// 当前登录用户的功能权限
    /// </summary>
    public static class FunctionRights
    {
        /// <summary>
        /// 当前用户是否拥有该功能权限
        /// </summary>
        public static bool Has(string funcCode)
        {
            string rights = ConfigurationManager.AppSettings["FunctionRights"] ?? "";
            return rights.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Any(r => r.Trim() == funcCode);
        }
    }
}
