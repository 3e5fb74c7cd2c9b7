/*
 * Base class for the organisation action classes: it checks function rights through FunctionRights
 * and maps an application-relative path to an existing file under the base directory.
 */
namespace VALRELIO.Org.Action
{
    using System;
    using System.IO;
    using VALRELIO.Auth.Common;

    /// <summary>
    /// 组织模块操作的基类
    /// </summary>
    public class ActionBase
    {
        /// <summary>
        /// 当前用户是否有该功能权限
        /// </summary>
        public bool CheckPermisson(string funcCode)
        {
            return FunctionRights.Has(funcCode);
        }

        /// <summary>
        /// 应用中文件的物理路径，没有该文件时为null
        /// </summary>
        public string getFileSrc(string path)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/', '\\')));
            // Leading slashes are trimmed so Combine keeps the base directory, and GetFullPath
            // resolves "..", so "../x" lands outside the root and gives null, as does a missing
            // file.
            return file.StartsWith(root) && File.Exists(file) ? file : null;
        }
    }
}
