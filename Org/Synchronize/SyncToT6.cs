/*
 * Applies single user or department changes sent by another system, matched by code. Users can be
 * deleted, or users and departments upserted with insert ... on conflict, after the parent
 * department's code is resolved to an id. Departments can also be deleted in bulk by code or id.
 */
namespace VALRELIO.Org.Synchronize
{
    using VALRELIO.Org.DataService;
    using VALRELIO.Org.ObjectUpdateInterface;
    using VALRELIO.Org.Services;

    /// <summary>
    /// 接收其他系统同步来的用户和部门
    /// </summary>
    public class SyncToT6
    {
        public static readonly SyncToT6 Instance = new SyncToT6();

        /// <summary>
        /// 按编码新增或修改用户、部门（连同扩展属性），或删除用户。
        /// 返回：新增或修改的用户、部门的ID；删除用户时为删除的个数；所在部门或上级部门的编码不存在时为 -1
        /// </summary>
        public long UpdateOrgUnit(OrgUnitUpdateInfo info, OperationType operation)
        {
            if (operation == OperationType.DeleteUser)
            {
                // Returns the number of users deleted, which is 0 for an unknown code; nothing
                // else in info is read.
                return OrgDb.Execute("delete from org_user where code = @p0", info.Code);
            }
            object parentId = null;
            // A null or empty ParentCode leaves parentId null: a user without a department, or a
            // root department. An unknown code returns -1 before any write.
            if (!string.IsNullOrEmpty(info.ParentCode))
            {
                parentId = OrgDb.Scalar("select id from dept where code = @p0", info.ParentCode);
                if (parentId == null)
                {
                    return -1;
                }
            }
            // OrgDetails is written as an OrgDetails root of item elements; when it is null,
            // coalesce keeps the stored details on update.
            string details = info.OrgDetails == null ? null : DataService.Xml("OrgDetails", info.OrgDetails.WriteXml);
            if (operation == OperationType.AddOrUpdateUser)
            {
                // on conflict (code) needs a unique constraint on org_user.code. Name and dept_id
                // are always overwritten, including with null.
                return (long)OrgDb.Scalar("insert into org_user (code, name, dept_id, details) values (@p0, @p1, @p2, @p3)"
                    + " on conflict (code) do update set name = excluded.name, dept_id = excluded.dept_id, details = coalesce(excluded.details, org_user.details) returning id", info.Code, info.Name, parentId, details);
            }
            // Every operation other than the two user ones lands here. A new department takes its
            // parent's view type, or the smallest view_type id for a root; an update leaves
            // view_type_id as it was.
            return (long)OrgDb.Scalar("insert into dept (code, name, parent_id, view_type_id, details) values (@p0, @p1, @p2, coalesce((select view_type_id from dept where id = @p2), (select min(id) from view_type)), @p3)"
                + " on conflict (code) do update set name = excluded.name, parent_id = excluded.parent_id, details = coalesce(excluded.details, dept.details) returning id", info.Code, info.Name, parentId, details);
        }

        /// <summary>
        /// 按编码删除部门（连同下级部门和用户），返回删除的部门数
        /// </summary>
        public long DeleteDeptByDeptCode(string[] deptCodes)
        {
            // The cast to object makes the string[] bind as one array parameter; otherwise the
            // array itself would become the params array, binding each code as @p0, @p1 and so on.
            return OrgDb.Execute("delete from dept where code = any(@p0)", (object)deptCodes);
        }

        /// <summary>
        /// 按ID删除部门（连同下级部门和用户），返回删除的部门数
        /// </summary>
        public long DeleteDeptByDeptId(long[] deptIds)
        {
            return OrgDb.Execute("delete from dept where id = any(@p0)", (object)deptIds);
        }
    }
}
