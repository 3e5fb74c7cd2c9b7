/*
 * Exercises the Service class in-process against a shared database, checking what its read methods
 * return as XML after writes. Depts and users are created through the Dept and User helpers, each
 * test using fresh codes from NewCode so tests cannot collide. The results are then located with
 * Find or Operation and their parents, attributes or change operations are checked. Some rows,
 * such as role groups, roles and user relations, are inserted directly with OrgDb.Execute. The
 * static constructor calls Host before any test runs, and WithRights temporarily narrows the
 * configured function rights.
 */
namespace VALRELIO.Org.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using VALRELIO.Org.ObjectUpdateInterface;
    using VALRELIO.Org.Services;
    using VALRELIO.Org.Web;
    using Xunit;
    using static WebRequest;

    /// <summary>
    /// Service.asmx：读取与同步
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own Service
        /// object while sharing the database.
        /// </summary>
        private readonly Service service = new Service();

        /// <summary>
        /// A static constructor runs once, before the first instance is created, so System.Web is
        /// hosted before any Service call.
        /// </summary>
        static ServiceTests()
        {
            Host();
        }

        /// <summary>
        /// Each attribute becomes part of the update info, and no attributes gives an empty list.
        /// The second argument is always null. The return value is the id the service reports,
        /// which the tests compare across calls.
        /// </summary>
        private long Dept(string code, string parentCode = null, params OrgAttribute[] attributes)
        {
            return service.InsertOrUpdateDept(new OrgUnitUpdateInfo { Code = code, Name = "部门" + code, ParentCode = parentCode, OrgAttributes = attributes.ToList() }, null);
        }

        /// <summary>
        /// Same as Dept, but deptCode becomes the ParentCode. An unknown code makes the service
        /// return -1 (see UserWithUnknownDeptCodeIsRefused), and null is accepted (see
        /// UserIsDeleted).
        /// </summary>
        private long User(string code, string deptCode, params OrgAttribute[] attributes)
        {
            return service.InsertOrUpdateUser(new OrgUnitUpdateInfo { Code = code, Name = "用户" + code, ParentCode = deptCode, OrgAttributes = attributes.ToList() }, null);
        }

        [Fact]
        public void TreesNestDeptsAndUsers()
        {
            string root = NewCode(), child = NewCode(), user = NewCode();
            Dept(root);
            Dept(child, root);
            User(user, child);
            // A dept with no parent is expected directly under a ViewType element rather than
            // under another dept.
            Assert.Equal("ViewType", Find(service.GetOrgXml(), root).Parent.Name);
            Assert.Equal(root, (string)Find(service.GetOrgXml(), child).Parent.Attribute("code"));
            Assert.Equal(child, (string)Find(service.GetAllUsersXml(), user).Parent.Attribute("code"));
            Assert.NotNull(Find(service.GetOrgUnit(), user));
            Assert.NotEmpty(XElement.Parse(service.GetOrgViewType()).Elements("ViewType"));
            // Only checks that the server time parses and is recent, allowing for clock and
            // time-zone differences up to a day.
            Assert.True(DateTime.Parse(service.GetServerCurrentTime()) > DateTime.Now.AddDays(-1));
        }

        /// <summary>
        /// 变化记录中该元素和ID的操作，没有时为null
        /// </summary>
        private static string Operation(string xml, string element, long id)
        {
            // SingleOrDefault throws if a change list holds two entries for the same element and
            // id. The explicit long cast throws if an element of that name lacks an id attribute.
            return XElement.Parse(xml).Elements(element).Where(e => (long)e.Attribute("id") == id).Select(e => (string)e.Attribute("operation")).SingleOrDefault();
        }

        [Fact]
        public void ChangesAreReadByTime()
        {
            // Created before t0, so it must not appear in changes read from t0 onward.
            long before = Dept(NewCode());
            string t0 = service.GetServerCurrentTime();
            string dept = NewCode();
            long deptId = Dept(dept);
            long userId = User(NewCode(), dept);
            // t0 and t1 bracket the two inserts. The delete happens after t1, so windows ending at
            // t1 see only INSERT and reads from t1 see DELETE.
            string t1 = service.GetServerCurrentTime();
            service.DelDeptById(new[] { deptId }, null);
            Assert.Null(Operation(service.GetChangeDepts(t0), "Dept", before));
            Assert.Equal("DELETE", Operation(service.GetChangeDepts(t1), "Dept", deptId));
            Assert.Equal("INSERT", Operation(service.GetChangeDeptsByTime(t0, t1), "Dept", deptId));
            Assert.Equal("INSERT", Operation(service.GetChangeUsersByTime(t0, t1), "User", userId));
            // Only the dept was deleted, yet its user is expected to show a DELETE too, so
            // deleting a dept removes the users inside it.
            Assert.Equal("DELETE", Operation(service.GetChangeUsers(t1), "User", userId));
            // A window starting now, with "infinity" as its end, must hold nothing for this user.
            Assert.Null(Operation(service.GetChangeUsersByTime(service.GetServerCurrentTime(), "infinity"), "User", userId));
            Assert.Equal("DELETE", Operation(service.GetChangeDeptsAndUsers(t1, t0), "User", userId));
            Assert.Equal("DELETE", Operation(service.GetChangeOrgUnit(t1), "Dept", deptId));
            Assert.Equal("INSERT", Operation(service.GetChangeOrgUnitByTime(t0, t1), "User", userId));
        }

        [Fact]
        public void RolesAreReadUnderTheirGroups()
        {
            string group = NewCode(), role = NewCode();
            string t0 = service.GetServerCurrentTime();
            // The group and role are written straight to the tables. The role's code and name are
            // both the role code, and its group is found by the group name.
            OrgDb.Execute("insert into role_group (name) values (@p0)", group);
            OrgDb.Execute("insert into role (group_id, code, name) select id, @p0, @p0 from role_group where name = @p1", role, group);
            Assert.Equal(group, (string)Find(service.GetRoleTreeXml(), role).Parent.Attribute("name"));
            Assert.Contains(XElement.Parse(service.GetChangeRoleGroup(t0)).Elements(), e => (string)e.Attribute("name") == group);
            Assert.NotNull(Find(service.GetChangeRoles(t0), role));
            Assert.NotNull(Find(service.GetChangeRolesByTime(t0, service.GetServerCurrentTime()), role));
            Assert.Null(Find(service.GetChangeRoleGroupAndRoles(t0, service.GetServerCurrentTime()), role));
            // A role-group window starting now is expected to be empty.
            Assert.Empty(XElement.Parse(service.GetChangeRoleGroupByTime(service.GetServerCurrentTime(), "infinity")).Elements());
        }

        [Fact]
        public void GepsListsAllAndTheNewestChange()
        {
            string dept = NewCode(), user = NewCode();
            // The maximum GEPS change number must grow once a dept and user are added.
            long max = service.GetMaxChangeLog4GEPS();
            Dept(dept);
            long userId = User(user, dept);
            Assert.True(service.GetMaxChangeLog4GEPS() > max);
            Assert.NotNull(Find(service.GetDeptXml4GEPS(), dept));
            Assert.NotNull(Find(service.GetUserXml4GEPS(), user));
            // The relation row takes its dept_id from the user's own org_user row.
            OrgDb.Execute("insert into user_rel (user_id, dept_id, rel_type) select id, dept_id, 1 from org_user where code = @p0", user);
            Assert.Contains(XElement.Parse(service.GetUserRelXml4GEPS()).Elements(), e => (long)e.Attribute("user_id") == userId);
        }

        [Fact]
        public void DeptIsAddedThenUpdatedByCode()
        {
            string parent = NewCode(), dept = NewCode();
            Dept(parent);
            // The attribute is given only on the first call. The second call with the same code
            // returns the same id and moves the dept under parent.
            long id = Dept(dept, null, new OrgAttribute { Key = "addr", Value = "北京" });
            Assert.Equal(id, Dept(dept, parent));
            var row = Find(service.GetOrgXml(), dept);
            Assert.Equal(parent, (string)row.Parent.Attribute("code"));
            // Passing no attributes on update keeps the stored detail. This differs from users,
            // where a non-empty list replaces all details.
            Assert.Equal("北京", (string)row.Element("OrgDetails").Element("item").Attribute("value"));
        }

        [Fact]
        public void UserIsAddedThenUpdatedWithDetails()
        {
            string dept = NewCode(), user = NewCode();
            Dept(dept);
            long id = User(user, dept, new OrgAttribute { Key = "phone", Value = "1" }, new OrgAttribute { Key = "mail", Value = "a@b" });
            Assert.Equal(id, User(user, dept, new OrgAttribute { Key = "phone", Value = "2" }));
            var details = Find(service.GetAllUsersXml(), user).Element("OrgDetails").Elements().ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            // Updating with phone=2 alone drops mail, so the detail set becomes exactly {phone:
            // 2}.
            Assert.Equal(new Dictionary<string, string> { { "phone", "2" } }, details);
        }

        [Fact]
        public void UserWithUnknownDeptCodeIsRefused()
        {
            string user = NewCode();
            Assert.Equal(-1, User(user, NewCode()));
            // The refused user must not have been written at all.
            Assert.Null(Find(service.GetUserXml4GEPS(), user));
        }

        [Fact]
        public void UserIsDeleted()
        {
            string user = NewCode();
            User(user, null);
            Assert.Equal(1, service.DelUser(new OrgUnitUpdateInfo { Code = user }, null));
            Assert.Null(Find(service.GetUserXml4GEPS(), user));
        }

        [Fact]
        public void DeptsAreDeletedByCodeAndByIdWithTheirSubtrees()
        {
            string a = NewCode(), child = NewCode(), user = NewCode(), b = NewCode();
            Dept(a);
            Dept(child, a);
            User(user, child);
            long bId = Dept(b);
            // Each delete returns 1 for the one dept named, although deleting a also removes child
            // and user.
            Assert.Equal(1, service.DelDeptByCode(new[] { a }, null));
            Assert.Equal(1, service.DelDeptById(new[] { bId }, null));
            string all = service.GetOrgUnit();
            Assert.All(new[] { a, child, user, b }, code => Assert.Null(Find(all, code)));
        }

        [Fact]
        public void WritesWithoutTheRightsAreRefused()
        {
            string dept = NewCode(), user = NewCode();
            long deptId = Dept(dept);
            User(user, dept);
            // Only the two query rights remain, so every write inside must throw
            // UnauthorizedAccessException. WithRights restores the configured rights afterwards.
            WithRights("VALRELIO.Org.DeptBizComp.Query,VALRELIO.Org.UserBizForm.Query", () =>
            {
                Assert.Throws<UnauthorizedAccessException>(() => User(user, null));
                Assert.Throws<UnauthorizedAccessException>(() => service.DelUser(new OrgUnitUpdateInfo { Code = user }, null));
                Assert.Throws<UnauthorizedAccessException>(() => Dept(NewCode()));
                Assert.Throws<UnauthorizedAccessException>(() => service.DelDeptByCode(new[] { dept }, null));
                Assert.Throws<UnauthorizedAccessException>(() => service.DelDeptById(new[] { deptId }, null));
            });
            // The refused update, which had a null parent, must not have moved the user out of its
            // dept.
            Assert.Equal(dept, (string)Find(service.GetAllUsersXml(), user).Parent.Attribute("code"));
        }

        [Fact]
        public void UpdateInfoCrossesSoap()
        {
            // Round-trips the update info through XmlSerializer, as SOAP would, to check that the
            // dictionary and a non-ASCII value survive.
            var info = new OrgUnitUpdateInfo { Code = "c", OrgDetails = new SerializableDictionary<string, string> { { "k", "值" } } };
            var serializer = new XmlSerializer(typeof(OrgUnitUpdateInfo));
            var text = new StringWriter();
            serializer.Serialize(text, info);
            var back = (OrgUnitUpdateInfo)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("值", back.OrgDetails["k"]);
        }
    }
}
