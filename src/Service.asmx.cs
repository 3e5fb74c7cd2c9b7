/*
 * Exposes organization data over ASMX. The read methods forward their string arguments unchanged
 * to the DataService singleton and return its strings. The write methods first call
 * CheckPermisson, which throws when the current user lacks the given function code. They then pass
 * the data to the SyncToT6 singleton, together with an OperationType or an array of keys, and
 * return its long result. The two insert methods copy the OrgAttributes list into the OrgDetails
 * dictionary before that hand-off.
 */
namespace VALRELIO.Org.Web
{
    using VALRELIO.Org.ObjectUpdateInterface;
    using VALRELIO.Org.Synchronize;
    using System.Web;
    using System.Web.Services;
    using VALRELIO.Org.DataService;
    using System;
    using VALRELIO.Org.Action;

    /// <summary>
    /// Service 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class Service : System.Web.Services.WebService
    {

        #region DataService

        /// <summary>
        /// 获取组织树的XML字符串
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetOrgXml()
        {
            // The tree string is built entirely by DataService; this method adds nothing to it.
            return DataService.Instance.GetOrgTreeXml();
        }

        /// <summary>
        /// 获取用户树的XML字符串
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetAllUsersXml()
        {
            return DataService.Instance.GetAllUsers();
        }

        /// <summary>
        /// 获取某时间之后修改过的部门信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeDepts(string strDate)
        {
            // strDate is forwarded as text without parsing, so format checks and any parse errors
            // happen inside DataService.
            return DataService.Instance.GetChangeDepts(strDate);
        }

        /// <summary>
        /// 获取某时间段之内修改过的部门信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeDeptsByTime(string strBeginTime, string strEndTime)
        {
            // Both bounds are passed through as text in the same order they arrive.
            return DataService.Instance.GetChangeDeptsByTime(strBeginTime, strEndTime);
        }

        /// <summary>
        /// 获取某时间之后修改过的用户信息
        /// </summary>
        [WebMethod]
        public string GetChangeUsers(string strDate)
        {
            return DataService.Instance.GetChangeUsers(strDate);
        }

        /// <summary>
        /// 获取某时间段之内修改过的用户信息
        /// </summary>
        [WebMethod]
        public string GetChangeUsersByTime(string strBeginTime, string strEndTime)
        {
            return DataService.Instance.GetChangeUsersByTime(strBeginTime, strEndTime);
        }

        /// <summary>
        /// 按照时间获取用户与部门变化的记录
        /// </summary>
        [WebMethod]
        public string GetChangeDeptsAndUsers(string StrDeptDate, string StrUserDate)
        {
            // Departments and users take separate cutoffs, so each can be queried from its own
            // time.
            return DataService.Instance.GetChangeDeptsAndUsers(StrDeptDate, StrUserDate);
        }

        /// <summary>
        /// 获取某时间之后修改过的角色组信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeRoleGroup(string strTime)
        {
            // The web method name is singular while the DataService method it wraps is plural;
            // callers see the web method name.
            return DataService.Instance.GetChangeRoleGroups(strTime);
        }

        /// <summary>
        /// 获取某时间段之内修改的角色组信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeRoleGroupByTime(string strBeginTime, string strEndTime)
        {
            return DataService.Instance.GetChangeRoleGroupsByTime(strBeginTime, strEndTime);
        }

        /// <summary>
        /// 获取角色树的XML字符串
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetRoleTreeXml()
        {
            // Returns the role tree string from DataService unchanged.
            return DataService.Instance.GetRoleTreeXml();
        }

        /// <summary>
        /// 获取某时间之后修改过的角色信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeRoles(string strTime)
        {
            return DataService.Instance.GetChangeRoles(strTime);
        }

        /// <summary>
        /// 获取某时间段之内修改的角色信息
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeRolesByTime(string strBeginTime, string strEndTime)
        {
            return DataService.Instance.GetChangeRolesByTime(strBeginTime, strEndTime);
        }

        /// <summary>
        /// 按照时间获取角色与角色组变化的记录
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public string GetChangeRoleGroupAndRoles(string StrRoleGroupDate, string StrRoleDate)
        {
            // The role group cutoff comes first and the role cutoff second, in the same order as
            // DataService expects.
            return DataService.Instance.GetChangeRoleGroupAndRoles(StrRoleGroupDate, StrRoleDate);
        }
        #endregion

        /// <summary>
        /// 获取当前服务器的时间
        /// </summary>
        [WebMethod]
        public string GetServerCurrentTime()
        {
            // The time string comes from DataService, not from the clock of this web method.
            return DataService.Instance.GetCurrentTime();
        }

        /// <summary>
        /// Returns the view type string from DataService unchanged; it takes no arguments.
        /// </summary>
        [WebMethod]
        public string GetOrgViewType()
        {
            return DataService.Instance.GetOrgViewType();
        }

        /// <summary>
        /// Returns the org unit string from DataService unchanged.
        /// </summary>
        [WebMethod]
        public string GetOrgUnit()
        {
            return DataService.Instance.GetOrgUnit();
        }


        /// <summary>
        /// Returns org unit changes since strDate; the date is forwarded as raw text.
        /// </summary>
        [WebMethod]
        public string GetChangeOrgUnit(string strDate)
        {
            return DataService.Instance.GetChangeOrgUnit(strDate);
        }

        /// <summary>
        /// Returns org unit changes between the two dates, forwarded as raw text in the order
        /// received.
        /// </summary>
        [WebMethod]
        public string GetChangeOrgUnitByTime(string strBeginDate, string strEndDate)
        {
            return DataService.Instance.GetChangeOrgUnitByTime(strBeginDate, strEndDate);
        }


        #region 从T4更新数据

        /// <summary>
        /// 当前用户没有该功能权限时拒绝写入
        /// </summary>
        private static void CheckPermisson(string funcCode)
        {
            // Returning normally means the check passed; a denied check throws, and ASMX returns
            // that exception to the caller as a SOAP fault.
            if (!new ActionBase().CheckPermisson(funcCode))
            {
                throw new UnauthorizedAccessException("您没有权限访问该模块！");
            }
        }

        /// <summary>
        /// 插入或修改用户信息接口
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        [WebMethod]
        public long InsertOrUpdateUser(OrgUnitUpdateInfo userInfo, string EncryptData)
        {
            // The check runs before userInfo is touched, so a denied call changes nothing.
            CheckPermisson("VALRELIO.Org.UserBizForm.UpdateUser");
            // OrgDetails is replaced only when attributes exist; a null or empty list leaves any
            // OrgDetails sent in the request as it is.
            if (userInfo.OrgAttributes != null && userInfo.OrgAttributes.Count > 0)
            {
                userInfo.OrgDetails = new SerializableDictionary<string, string>();
                foreach (OrgAttribute orgAttr in userInfo.OrgAttributes)
                {
                    // Each attribute's Key and Value become one dictionary entry, in list order.
                    userInfo.OrgDetails.Add(orgAttr.Key, orgAttr.Value);

                }
            }
            // The result is whatever long SyncToT6 reports for the add-or-update operation.
            return SyncToT6.Instance.UpdateOrgUnit(userInfo, OperationType.AddOrUpdateUser);
        }

        /// <summary>
        /// 删除用户信息接口
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        [WebMethod]
        public long DelUser(OrgUnitUpdateInfo userInfo, string EncryptData)
        {
            // Deleting a user is guarded by the same update function code as inserting or updating
            // one.
            CheckPermisson("VALRELIO.Org.UserBizForm.UpdateUser");
            // Deletes skip the attribute copy; userInfo goes to SyncToT6 as received.
            return SyncToT6.Instance.UpdateOrgUnit(userInfo, OperationType.DeleteUser);
        }

        /// <summary>
        /// 插入或修改部门信息接口
        /// </summary>
        /// <param name="deptInfo"></param>
        /// <returns></returns>
        [WebMethod]
        public long InsertOrUpdateDept(OrgUnitUpdateInfo deptInfo, string EncryptData)
        {
            // All department writes, including both delete methods, require the UpdateDept
            // function code.
            CheckPermisson("VALRELIO.Org.DeptBizComp.UpdateDept");
            if (deptInfo.OrgAttributes != null && deptInfo.OrgAttributes.Count > 0)
            {
                deptInfo.OrgDetails = new SerializableDictionary<string, string>();
                foreach (OrgAttribute orgAttr in deptInfo.OrgAttributes)
                {
                    deptInfo.OrgDetails.Add(orgAttr.Key, orgAttr.Value);

                }
            }
            // Same flow as InsertOrUpdateUser, but with the department operation type.
            return SyncToT6.Instance.UpdateOrgUnit(deptInfo, OperationType.AddOrUpdateDept);
        }

        /// <summary>
        /// 根据部门Code数组删除部门接口
        /// </summary>
        /// <param name="deptCode"></param>
        /// <returns></returns>
        [WebMethod]
        public long DelDeptByCode(string[] deptCode, string EncryptData)
        {
            CheckPermisson("VALRELIO.Org.DeptBizComp.UpdateDept");
            // The whole array of codes goes to SyncToT6 in one call.
            return SyncToT6.Instance.DeleteDeptByDeptCode(deptCode);
        }

        /// <summary>
        /// 根据部门ID数组删除部门接口
        /// </summary>
        /// <param name="deptId"></param>
        /// <returns></returns>
        [WebMethod]
        public long DelDeptById(long[] deptId, string EncryptData)
        {
            CheckPermisson("VALRELIO.Org.DeptBizComp.UpdateDept");
            // Same as DelDeptByCode, but the departments are keyed by numeric ids.
            return SyncToT6.Instance.DeleteDeptByDeptId(deptId);
        }
        #endregion

        #region"GEPS 同步组织数据到T4"
        /// <summary>
        /// Returns the department string for the GEPS group from DataService unchanged.
        /// </summary>
        [WebMethod]
        public string GetDeptXml4GEPS()
        {
            return DataService.Instance.GetDeptXml4GEPS();
        }

        /// <summary>
        /// Returns the user string for the GEPS group from DataService unchanged.
        /// </summary>
        [WebMethod]
        public string GetUserXml4GEPS()
        {
            return DataService.Instance.GetUserXml4GEPS();
        }
        /// <summary>
        /// Returns the user relation string for the GEPS group from DataService unchanged.
        /// </summary>
        [WebMethod]
        public string GetUserRelXml4GEPS()
        {
            return DataService.Instance.GetUserRelXml4GEPS();
        }
        /// <summary>
        /// Unlike the other GEPS methods this returns a long, taken from DataService.
        /// </summary>
        [WebMethod]
        public long GetMaxChangeLog4GEPS()
        {
            return DataService.Instance.GetMaxChangeLog4GEPS();
        }
        #endregion
    }
}
