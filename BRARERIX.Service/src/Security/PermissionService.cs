/*
 * Wraps a permission-record repository with null-checked insert, update and delete, lookup by id,
 * and query methods, and resolves a user's permissions by matching their membership roles against
 * role-permission link rows. The query methods return IQueryable, so their filtering runs only
 * when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRARERIX.Data;
using BRARERIX.Service.Common;

using BRARERIX.Entity;
using BRARERIX.Entity.Security;
using PagedList;
using MvcMembership;
using System.Web.Security;

namespace BRARERIX.Service.Security
{
    public class PermissionService : IPermissionService
    {
        private IRepository<PermissionRecord> permissionRecordRepository;
        private IRepository<PermissionRecord_CustomerRole> permissionRecord_CustomerRoleRepository;
        private IUserService userService;
        private IRolesService roleService;

        public PermissionService(IRepository<PermissionRecord> permissionRecordRepository, IRepository<PermissionRecord_CustomerRole> permissionRecord_CustomerRoleRepository, IUserService userService, IRolesService roleService)
        {
            this.permissionRecordRepository = permissionRecordRepository;
            this.permissionRecord_CustomerRoleRepository = permissionRecord_CustomerRoleRepository;
            this.userService = userService;
            this.roleService = roleService;
        }

        public void Delete(PermissionRecord model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AclRecord");
            }

            permissionRecordRepository.Delete(model);
        }

        public IQueryable<PermissionRecord> GetAll()
        {
            return permissionRecordRepository.GetAll();
        }

        public PermissionRecord GetById(int id)
        {
            // Id 0 counts as no record and returns null without calling the repository.
            if (id == 0)
                return null;

            return permissionRecordRepository.GetById(id);
        }

        public void Insert(PermissionRecord model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Round");
            }

            permissionRecordRepository.Insert(model);
        }

        public IQueryable<PermissionRecord> Search(System.Linq.Expressions.Expression<Func<PermissionRecord, bool>> predicate)
        {
            // The predicate is composed onto Table unevaluated and runs when the result is
            // enumerated.
            return permissionRecordRepository.Table.Where(predicate);
        }

        public void Update(PermissionRecord model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Round");
            }

            permissionRecordRepository.Update(model);
        }

        /// <summary>
        /// Returns null, not an empty list, when no user is found for the id.
        /// </summary>
        public List<PermissionRecord> PermissionRecordByUserId(Guid userId)
        {
            MembershipUser user = userService.Get(userId);
            if (user != null)
            {
                // Each role string is parsed as a Guid lazily, so a role value that is not a Guid
                // throws FormatException once the next line enumerates roles.
                var roles = roleService.FindByUser(user).Select(x => Guid.Parse(x));
                // Keeps link rows whose RoleId is among the user's roles and projects their
                // PermissionRecord; with no Distinct, a permission linked to two of the user's
                // roles appears twice.
                return permissionRecord_CustomerRoleRepository.Table.Where(x => roles.Contains(x.RoleId)).Select(x => x.PermissionRecord).ToList();
            }
            return null;
        }
    }
}
