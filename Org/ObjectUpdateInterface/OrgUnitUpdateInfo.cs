/*
 * Defines the data used to synchronize users and departments: an operation kind, plus a record
 * with its code, name and parent code, and extended attributes held both as a key/value list and
 * as a dictionary.
 */
namespace VALRELIO.Org.ObjectUpdateInterface
{
    using System.Collections.Generic;

    /// <summary>
    /// 同步的操作类型
    /// </summary>
    public enum OperationType
    {
        AddOrUpdateUser,
        DeleteUser,
        AddOrUpdateDept
    }

    /// <summary>
    /// 扩展属性
    /// </summary>
    public class OrgAttribute
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// 同步的用户或部门
    /// </summary>
    public class OrgUnitUpdateInfo
    {
        /// <summary>
        /// 用户或部门的编码
        /// </summary>
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 用户所在部门或部门的上级部门的编码，根部门为空
        /// </summary>
        public string ParentCode { get; set; }

        /// <summary>
        /// Extended attributes kept as a list of key/value pairs, so nothing here stops two entries
        /// from sharing a key.
        /// </summary>
        public List<OrgAttribute> OrgAttributes { get; set; }

        /// <summary>
        /// 随用户或部门保存的扩展属性
        /// </summary>
        public SerializableDictionary<string, string> OrgDetails { get; set; }
    }
}
