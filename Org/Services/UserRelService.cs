/*
 * Adds users together with their department relation on one connection in a transaction, and
 * deletes users by department.
 */
namespace VALRELIO.Org.Services
{
    using VALRELIO.Org.Entities;

    /// <summary>
    /// 用户与部门关系服务
    /// </summary>
    public interface IUserRelService
    {
        /// <summary>
        /// 批量添加用户及其与部门（Dept）的关系（RelType、IsLeader）
        /// </summary>
        /// <param name="option">保留参数，不使用</param>
        /// <param name="flag">保留参数，不使用</param>
        void AddUserBatch(UserRel[] userRels, int option, bool flag);

        /// <summary>
        /// 删除部门的用户
        /// </summary>
        void DeleteUsersByDeptId(long deptId);
    }

    public class UserRelService : IUserRelService
    {
        public void AddUserBatch(UserRel[] userRels, int option, bool flag)
        {
            // One connection serves the whole batch, and Commit is reached only after every user
            // and relation pair has been inserted.
            using (var conn = OrgDb.Open())
            using (var tran = conn.BeginTransaction())
            {
                foreach (UserRel rel in userRels)
                {
                    // The CTE inserts the user, then a user_rel row with the same dept id (@p3)
                    // for the new id, and the returned user_id is written back into rel.User.
                    rel.User.UserId = (long)OrgDb.Command(conn, "with u as (insert into org_user (code, name, sex, dept_id) values (@p0, @p1, @p2, @p3) returning id) insert into user_rel (user_id, dept_id, rel_type, is_leader) select id, @p3, @p4, @p5 from u returning user_id",
                        rel.User.Code, rel.User.Name, (int)rel.User.Sex, rel.Dept.DeptId, rel.RelType, rel.IsLeader).ExecuteScalar();
                }
                tran.Commit();
            }
        }

        public void DeleteUsersByDeptId(long deptId)
        {
            // Only users whose own dept_id matches are deleted; users of sub-departments stay.
            OrgDb.Execute("delete from org_user where dept_id = @p0", deptId);
        }
    }
}
