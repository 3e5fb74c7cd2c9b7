/*
 * Creates, reads and deletes department rows through OrgDb, writing the generated id back into the
 * Dept passed in. A root takes its view type from the Dept's group. A child takes its parent id
 * and view type from the parent row already in the database.
 */
namespace VALRELIO.Org.Services
{
    using System;
    using System.Linq;
    using VALRELIO.Org.Entities;

    /// <summary>
    /// 部门服务
    /// </summary>
    public interface IDeptService
    {
        /// <summary>
        /// 在组织视图类型下创建根部门
        /// </summary>
        void CreateDeptRoot(Dept dept);

        /// <summary>
        /// 在上级节点（ParentNodeId）下创建子部门
        /// </summary>
        void AddChildDept(Dept dept);

        /// <summary>
        /// 按ID取部门，没有时为null
        /// </summary>
        Dept GetEntity(long deptId);

        /// <summary>
        /// 删除部门、其下所有部门及这些部门的用户
        /// </summary>
        void DelDeptsAndUser(long deptId);
    }

    public class DeptService : IDeptService
    {
        public void CreateDeptRoot(Dept dept)
        {
            // DeptGroup and its ViewType must be set. parent_id stays null, which marks a root and
            // reads back as ParentNodeId 0.
            dept.DeptId = Convert.ToInt64(OrgDb.Scalar("insert into dept (code, name, node_type, view_type_id, biz_type_id, level_type_id) values (@p0, @p1, @p2, @p3, @p4, @p5) returning id",
                dept.Code, dept.Name, (int)dept.NodeType, dept.DeptGroup.ViewType.Id, dept.UnitBizTypeId, dept.UnitLevelTypeId));
        }

        public void AddChildDept(Dept dept)
        {
            // @p3 is ParentNodeId, following the argument order. If no department has that id, the
            // select inserts nothing, Scalar returns null and Convert.ToInt64 sets DeptId to 0.
            dept.DeptId = Convert.ToInt64(OrgDb.Scalar("insert into dept (code, name, node_type, parent_id, view_type_id, biz_type_id, level_type_id) select @p0, @p1, @p2, id, view_type_id, @p4, @p5 from dept where id = @p3 returning id",
                dept.Code, dept.Name, (int)dept.NodeType, dept.ParentNodeId, dept.UnitBizTypeId, dept.UnitLevelTypeId));
        }

        public Dept GetEntity(long deptId)
        {
            var row = OrgDb.Query("select * from dept where id = @p0", deptId).FirstOrDefault();
            // An unknown id gives null rather than an exception.
            if (row == null)
            {
                return null;
            }
            // A null parent_id becomes 0; the casts expect node_type and view_type_id as int and
            // the two type ids as strings.
            return new Dept
            {
                DeptId = deptId,
                Code = (string)row["code"],
                Name = (string)row["name"],
                NodeType = (DeptNodeType)row["node_type"],
                ParentNodeId = (long?)row["parent_id"] ?? 0,
                DeptGroup = new DeptGroup { ViewType = new ViewType { Id = (int)row["view_type_id"] } },
                UnitBizTypeId = (string)row["biz_type_id"],
                UnitLevelTypeId = (string)row["level_type_id"]
            };
        }

        public void DelDeptsAndUser(long deptId)
        {
            // 下级部门、用户及其关系由外键级联删除
            OrgDb.Execute("delete from dept where id = @p0", deptId);
        }
    }
}
