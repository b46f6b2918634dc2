// Stand-in for the MvcMembership package, which is not served here: users and roles through the
// configured Membership and Roles providers. Only what the services use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;

namespace MvcMembership
{
    public interface IUserService
    {
        /// <summary>
        /// Users whose name matches, a page at a time (page numbers start at 1).
        /// </summary>
        IEnumerable<MembershipUser> FindByUserName(string userNameToMatch, int pageNumber, int pageSize);
        MembershipUser Get(object providerUserKey);
        MembershipUser Get(string userName);
    }

    public interface IRolesService
    {
        IEnumerable<string> FindByUser(MembershipUser user);
    }

    public class MembershipUserService : IUserService
    {
        public IEnumerable<MembershipUser> FindByUserName(string userNameToMatch, int pageNumber, int pageSize)
        {
            int total;
            return Membership.FindUsersByName(userNameToMatch, pageNumber - 1, pageSize, out total).Cast<MembershipUser>().Select(WithGuidKey).ToList();
        }

        public MembershipUser Get(object providerUserKey)
        {
            return WithGuidKey(Membership.GetUser(providerUserKey));
        }

        public MembershipUser Get(string userName)
        {
            return WithGuidKey(Membership.GetUser(userName));
        }

        /// <summary>
        /// The services cast ProviderUserKey to Guid, as SQL Server's provider gives it; Mono's
        /// SqliteMembershipProvider gives the text of its pId column instead.
        /// </summary>
        private static MembershipUser WithGuidKey(MembershipUser user)
        {
            var key = user == null ? null : user.ProviderUserKey as string;
            if (key == null)
                return user;
            return new MembershipUser(user.ProviderName, user.UserName, new Guid(key), user.Email, user.PasswordQuestion, user.Comment,
                user.IsApproved, user.IsLockedOut, user.CreationDate, user.LastLoginDate, user.LastActivityDate,
                user.LastPasswordChangedDate, user.LastLockoutDate);
        }
    }

    public class MembershipRolesService : IRolesService
    {
        public IEnumerable<string> FindByUser(MembershipUser user)
        {
            return Roles.GetRolesForUser(user.UserName);
        }
    }
}
