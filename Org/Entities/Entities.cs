/*
 * Plain data objects passed to and from the services. The services store both enums as their
 * integer positions, so reordering or inserting members would change what stored numbers mean.
 */
namespace VALRELIO.Org.Entities
{
    /// <summary>
    /// 部门节点类型
    /// </summary>
    public enum DeptNodeType
    {
        Common,
        Dummy,
        Position
    }

    /// <summary>
    /// 性别
    /// </summary>
    public enum Gender
    {
        Male,
        Female
    }

    /// <summary>
    /// 组织视图类型
    /// </summary>
    public class ViewType
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// 部门所在的组
    /// </summary>
    public class DeptGroup
    {
        /// <summary>
        /// Only the view type id is carried, and DeptService reads and writes just ViewType.Id.
        /// </summary>
        public ViewType ViewType { get; set; }
    }

    /// <summary>
    /// 部门
    /// </summary>
    public class Dept
    {
        public long DeptId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Stored as an int: Common 0, Dummy 1, Position 2.
        /// </summary>
        public DeptNodeType NodeType { get; set; }

        /// <summary>
        /// 上级部门ID，根部门为0
        /// </summary>
        public long ParentNodeId { get; set; }

        public DeptGroup DeptGroup { get; set; }

        public string UnitBizTypeId { get; set; }

        public string UnitLevelTypeId { get; set; }
    }

    /// <summary>
    /// 用户
    /// </summary>
    public class User
    {
        public long UserId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Stored as an int: Male 0, Female 1.
        /// </summary>
        public Gender Sex { get; set; }

        public Dept Dept { get; set; }

        /// <summary>
        /// 用户图片
        /// </summary>
        public byte[] UserImage { get; set; }
    }

    /// <summary>
    /// 用户与部门的关系
    /// </summary>
    public class UserRel
    {
        public User User { get; set; }

        public Dept Dept { get; set; }

        public int RelType { get; set; }

        public bool IsLeader { get; set; }
    }
}
