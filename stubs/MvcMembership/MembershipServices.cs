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
            return Membership.FindUsersByName(userNameToMatch, pageNumber - 1, pageSize, out total).Cast<MembershipUser>().ToList();
        }

        public MembershipUser Get(object providerUserKey)
        {
            return Membership.GetUser(providerUserKey);
        }

        public MembershipUser Get(string userName)
        {
            return Membership.GetUser(userName);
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
