/*
 * Builds XML strings of the organisation data. Each table row becomes an element whose non-null
 * columns are attributes, written by the shared path Xml, then WriteRows or WriteStart. Tree loads
 * whole tables once and nests departments (and users) by matching ids in memory, while
 * WriteChanged reads change_log to emit only rows changed in a time window. Every public method
 * returns one complete document with its own root and no declaration. The only state is the static
 * table descriptions, and each query opens its own connection through OrgDb.
 */
namespace VALRELIO.Org.DataService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using VALRELIO.Org.Services;

    /// <summary>
    /// 组织数据的XML：每行一个元素，各列为属性；时间参数的格式同 GetCurrentTime
    /// </summary>
    public class DataService
    {
        /// <summary>
        /// Shared instance; the class keeps no per-instance state, so one object serves every
        /// caller.
        /// </summary>
        public static readonly DataService Instance = new DataService();

        /// <summary>
        /// Used as the end time for open-ended windows: PostgreSQL casts the string 'infinity' to a
        /// timestamp later than any other, so the window has no upper bound.
        /// </summary>
        private const string Infinity = "infinity";

        /// <summary>
        /// Columns carry the t. alias because both Select and the join in WriteChanged name the
        /// table t; id is left out since both queries add it themselves.
        /// </summary>
        private static readonly Table Depts = new Table { Element = "Dept", Name = "dept", Columns = "t.code, t.name, t.parent_id, t.view_type_id, t.node_type, t.biz_type_id, t.level_type_id, t.details" };

        private static readonly Table Users = new Table { Element = "User", Name = "org_user", Columns = "t.code, t.name, t.sex, t.dept_id, t.details" };

        private static readonly Table RoleGroups = new Table { Element = "RoleGroup", Name = "role_group", Columns = "t.name" };

        private static readonly Table Roles = new Table { Element = "Role", Name = "role", Columns = "t.group_id, t.code, t.name" };

        /// <summary>
        /// 组织树：组织视图类型下按上级嵌套的部门
        /// </summary>
        public string GetOrgTreeXml()
        {
            // -1 selects no single department: every view type is written with its root
            // departments.
            return Tree("OrgTree", false, -1);
        }

        /// <summary>
        /// 用户树：组织树中各部门下挂其用户
        /// </summary>
        public string GetAllUsers()
        {
            return GetUserTree(-1);
        }

        /// <summary>
        /// 部门（-1：全部）下的部门和用户
        /// </summary>
        public string GetUserTree(long deptId)
        {
            return Tree("UserTree", true, deptId);
        }

        public string GetOrgViewType()
        {
            return Xml("ViewTypes", w => WriteRows(w, "ViewType", OrgDb.Query("select id, name from view_type order by id")));
        }

        /// <summary>
        /// 所有部门和用户
        /// </summary>
        public string GetOrgUnit()
        {
            return Xml("OrgUnit", w =>
            {
                // Departments and users are written as a flat list, departments first, with no
                // nesting.
                WriteRows(w, Depts.Element, Select(Depts));
                WriteRows(w, Users.Element, Select(Users));
            });
        }

        /// <summary>
        /// 数据库服务器的当前时间
        /// </summary>
        public string GetCurrentTime()
        {
            // clock_timestamp gives the actual time rather than the transaction start, and US adds
            // six digits of microseconds.
            return (string)OrgDb.Scalar("select to_char(clock_timestamp(), 'YYYY-MM-DD HH24:MI:SS.US')");
        }

        public string GetChangeDepts(string strDate)
        {
            return GetChangeDeptsByTime(strDate, Infinity);
        }

        public string GetChangeDeptsByTime(string strBeginTime, string strEndTime)
        {
            return Xml("Depts", w => WriteChanged(w, Depts, strBeginTime, strEndTime));
        }

        public string GetChangeUsers(string strDate)
        {
            return GetChangeUsersByTime(strDate, Infinity);
        }

        public string GetChangeUsersByTime(string strBeginTime, string strEndTime)
        {
            return Xml("Users", w => WriteChanged(w, Users, strBeginTime, strEndTime));
        }

        /// <summary>
        /// 部门自 strDeptDate、用户自 strUserDate 之后的变化
        /// </summary>
        public string GetChangeDeptsAndUsers(string strDeptDate, string strUserDate)
        {
            return Xml("OrgUnit", w =>
            {
                // Each table has its own since-time, and both sets go under one OrgUnit root.
                WriteChanged(w, Depts, strDeptDate, Infinity);
                WriteChanged(w, Users, strUserDate, Infinity);
            });
        }

        public string GetChangeOrgUnit(string strDate)
        {
            return GetChangeDeptsAndUsers(strDate, strDate);
        }

        public string GetChangeOrgUnitByTime(string strBeginDate, string strEndDate)
        {
            return Xml("OrgUnit", w =>
            {
                WriteChanged(w, Depts, strBeginDate, strEndDate);
                WriteChanged(w, Users, strBeginDate, strEndDate);
            });
        }

        public string GetChangeRoleGroups(string strTime)
        {
            return GetChangeRoleGroupsByTime(strTime, Infinity);
        }

        public string GetChangeRoleGroupsByTime(string strBeginTime, string strEndTime)
        {
            return Xml("RoleGroups", w => WriteChanged(w, RoleGroups, strBeginTime, strEndTime));
        }

        public string GetChangeRoles(string strTime)
        {
            return GetChangeRolesByTime(strTime, Infinity);
        }

        public string GetChangeRolesByTime(string strBeginTime, string strEndTime)
        {
            return Xml("Roles", w => WriteChanged(w, Roles, strBeginTime, strEndTime));
        }

        public string GetChangeRoleGroupAndRoles(string strRoleGroupDate, string strRoleDate)
        {
            return Xml("RoleGroupsAndRoles", w =>
            {
                WriteChanged(w, RoleGroups, strRoleGroupDate, Infinity);
                WriteChanged(w, Roles, strRoleDate, Infinity);
            });
        }

        /// <summary>
        /// 角色树：角色组下挂其角色
        /// </summary>
        public string GetRoleTreeXml()
        {
            // Roles are read once, outside the loop, and filtered per group in memory; a role
            // whose group_id matches no group is not written.
            var roles = Select(Roles);
            return Xml("RoleTree", w =>
            {
                foreach (var group in Select(RoleGroups))
                {
                    WriteStart(w, RoleGroups.Element, group);
                    WriteRows(w, Roles.Element, roles.Where(r => Equals(r["group_id"], group["id"])));
                    w.WriteEndElement();
                }
            });
        }

        public string GetDeptXml4GEPS()
        {
            return Xml("Depts", w => WriteRows(w, Depts.Element, Select(Depts)));
        }

        public string GetUserXml4GEPS()
        {
            return Xml("Users", w => WriteRows(w, Users.Element, Select(Users)));
        }

        public string GetUserRelXml4GEPS()
        {
            return Xml("UserRels", w => WriteRows(w, "UserRel", OrgDb.Query("select id, user_id, dept_id, rel_type, is_leader from user_rel order by id")));
        }

        /// <summary>
        /// 最新的变更记录ID
        /// </summary>
        public long GetMaxChangeLog4GEPS()
        {
            // coalesce gives 0 when change_log has no rows.
            return Convert.ToInt64(OrgDb.Scalar("select coalesce(max(id), 0) from change_log"));
        }

        /// <summary>
        /// Both tables are read before writing starts; without users an empty list is used, so
        /// WriteDepts adds no User elements.
        /// </summary>
        private string Tree(string root, bool withUsers, long deptId)
        {
            var depts = Select(Depts);
            var users = withUsers ? Select(Users) : new List<Dictionary<string, object>>();
            return Xml(root, w =>
            {
                // A given id writes that department as the top element with its whole subtree and
                // no ViewType wrapper; an id that matches nothing leaves the root empty.
                if (deptId != -1)
                {
                    WriteDepts(w, depts, users, d => (long)d["id"] == deptId);
                    return;
                }
                foreach (var viewType in OrgDb.Query("select id, name from view_type order by id"))
                {
                    WriteStart(w, "ViewType", viewType);
                    // Only departments with no parent start a view type; the rest are reached
                    // through the recursion in WriteDepts.
                    WriteDepts(w, depts, users, d => d["parent_id"] == null && Equals(d["view_type_id"], viewType["id"]));
                    w.WriteEndElement();
                }
            });
        }

        /// <summary>
        /// Writes each matching department, then its users, then recurses into its children,
        /// scanning the whole list at every level. Parent links must form a tree, because a cycle
        /// would recurse until the stack overflows.
        /// </summary>
        private void WriteDepts(XmlWriter w, List<Dictionary<string, object>> depts, List<Dictionary<string, object>> users, Func<Dictionary<string, object>, bool> match)
        {
            foreach (var dept in depts.Where(match))
            {
                WriteStart(w, Depts.Element, dept);
                WriteRows(w, Users.Element, users.Where(u => Equals(u["dept_id"], dept["id"])));
                WriteDepts(w, depts, users, d => Equals(d["parent_id"], dept["id"]));
                w.WriteEndElement();
            }
        }

        private List<Dictionary<string, object>> Select(Table table)
        {
            // Ordering by id makes siblings in the trees and rows in the flat lists come out in id
            // order.
            return OrgDb.Query("select t.id, " + table.Columns + " from " + table.Name + " t order by t.id");
        }

        /// <summary>
        /// 在时间段内有变更记录的行（取最后一次操作）；删除的行只有ID和操作
        /// </summary>
        private void WriteChanged(XmlWriter w, Table table, string begin, string end)
        {
            // @p0 is the table name, so change_log.table_name must equal it. The window excludes a
            // change exactly at begin and includes one at end. For row 7 with log ids 10 (update)
            // and 12 (delete), "distinct on" with "id desc" keeps 12.
            WriteRows(w, table.Element, OrgDb.Query("select c.row_id as id, c.operation, " + table.Columns + " from (select distinct on (row_id) row_id, operation from change_log"
                + " where table_name = @p0 and change_time > @p1::timestamp and change_time <= @p2::timestamp order by row_id, id desc) c"
                + " left join " + table.Name + " t on t.id = c.row_id order by c.row_id", table.Name, begin, end));
        }

        /// <summary>
        /// Each element is closed at once, so the rows come out as siblings.
        /// </summary>
        private void WriteRows(XmlWriter w, string element, IEnumerable<Dictionary<string, object>> rows)
        {
            foreach (var row in rows)
            {
                WriteStart(w, element, row);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// 写开始元素：非空的列为属性，扩展属性（details）为子元素
        /// </summary>
        private void WriteStart(XmlWriter w, string element, Dictionary<string, object> row)
        {
            // The element is left open, so the caller must call WriteEndElement and can add
            // children first.
            w.WriteStartElement(element);
            // Attributes are written before the details content because XmlWriter accepts no
            // attributes after content.
            foreach (var column in row.Where(c => c.Value != null && c.Key != "details"))
            {
                // The invariant culture keeps numbers culture-independent, and booleans come out
                // as True or False.
                w.WriteAttributeString(column.Key, Convert.ToString(column.Value, CultureInfo.InvariantCulture));
            }
            object details;
            if (row.TryGetValue("details", out details) && details != null)
            {
                // WriteRaw does not escape, so details must already be a well-formed XML fragment
                // such as the one SyncToT6 stores.
                w.WriteRaw((string)details);
            }
        }

        /// <summary>
        /// 以 root 为根元素写出的XML（无声明）
        /// </summary>
        internal static string Xml(string root, Action<XmlWriter> body)
        {
            var xml = new StringBuilder();
            // Without OmitXmlDeclaration, a StringBuilder target would get a declaration naming
            // utf-16.
            using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(root);
                // body must leave its elements balanced, or the root end tag closes the wrong
                // element.
                body(w);
                w.WriteEndElement();
            }
            // The text is read only after the using block, since disposing the writer flushes its
            // buffered output.
            return xml.ToString();
        }

        /// <summary>
        /// 表：元素名、表名、除ID外的列
        /// </summary>
        private class Table
        {
            /// <summary>
            /// Element names the XML element. Name and Columns are joined into SQL text, and Name
            /// also matches change_log.table_name.
            /// </summary>
            public string Element;

            public string Name;

            public string Columns;
        }
    }
}
