/*
 * Contract for access-control records: create, read, update, delete and search over AclRecord,
 * plus checks that take MVC route data to decide access.
 */
namespace BRARERIX.Service.Security
{
using System;
using System.Linq;
using BRARERIX.Entity.Security;
using System.Linq.Expressions;


	public interface IAclRecordService
    {
		IQueryable<AclRecord> GetAll();
        AclRecord GetById(int id);
        void Insert(AclRecord model);
        void Update(AclRecord model);
        void Delete(AclRecord model);
        IQueryable<AclRecord> Search(Expression<Func<AclRecord, bool>> predicate);
        /// <summary>
        /// Generic over RouteData or a subclass, so callers pass route values; returns permission
        /// record ids as an int array.
        /// </summary>
        int[] GetPermissionRecordWithAccess<T>(T entity) where T : System.Web.Routing.RouteData;
        bool Authorize<T>(T entity) where T : System.Web.Routing.RouteData;
        /// <summary>
        /// Overload that also takes a MembershipUser, so the check is made for a specific
        /// membership user.
        /// </summary>
        bool Authorize<T>(T entity, System.Web.Security.MembershipUser customer) where T : System.Web.Routing.RouteData;
    }
}
