/*
 * Reads users by code or id and changes passwords, which are compared and stored as PostgreSQL md5
 * hex digests, all through OrgDb.
 */
namespace VALRELIO.Org.Services
{
    using System.Linq;
    using VALRELIO.Org.Entities;

    /// <summary>
    /// 用户服务
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// 按编码取用户，没有时为null
        /// </summary>
        User GetUserByCode(string userCode);

        /// <summary>
        /// 取用户及其图片
        /// </summary>
        User GetUserImage(long userId);

        /// <summary>
        /// 修改密码：0 成功，1 用户不存在，2 原密码错误
        /// </summary>
        int ChangeUserPassWord(string oldPassword, string newPassword, string userCode);
    }

    public class UserService : IUserService
    {
        public User GetUserByCode(string userCode)
        {
            return Find("code = @p0", userCode);
        }

        public User GetUserImage(long userId)
        {
            // An unknown id still returns a User, with only UserId set and UserImage null.
            return Find("id = @p0", userId) ?? new User { UserId = userId };
        }

        public int ChangeUserPassWord(string oldPassword, string newPassword, string userCode)
        {
            // The comparison runs in SQL, so ok is true when the stored hash equals md5 of the old
            // password; a null old password is hashed as the empty string.
            var row = OrgDb.Query("select password = md5(@p1) as ok from org_user where code = @p0", userCode, oldPassword ?? "").FirstOrDefault();
            if (row == null)
            {
                return 1;
            }
            if (!(bool)row["ok"])
            {
                return 2;
            }
            // A null new password is likewise stored as md5 of the empty string.
            OrgDb.Execute("update org_user set password = md5(@p1) where code = @p0", userCode, newPassword ?? "");
            return 0;
        }

        private User Find(string where, object value)
        {
            // where is one of the two fixed fragments above, with the value bound as @p0; a NULL
            // image gives UserImage null.
            var row = OrgDb.Query("select id, code, name, sex, image from org_user where " + where, value).FirstOrDefault();
            return row == null ? null : new User { UserId = (long)row["id"], Code = (string)row["code"], Name = (string)row["name"], Sex = (Gender)row["sex"], UserImage = (byte[])row["image"] };
        }
    }
}
