/*
 * Contract for PermissionRecord storage: create, read, update, delete, expression-based search,
 * and a per-user permission lookup.
 */
namespace BRARERIX.Service.Security
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Security;
using System.Linq.Expressions;
    
	public interface IPermissionService
    {
        IQueryable<PermissionRecord> GetAll();
        PermissionRecord GetById(int id);
        void Insert(PermissionRecord model);
        void Update(PermissionRecord model);
        void Delete(PermissionRecord model);
        IQueryable<PermissionRecord> Search(Expression<Func<PermissionRecord, bool>> predicate);

        /// <summary>
        /// Takes the user's Guid id and returns a materialized List rather than a composable query.
        /// </summary>
        List<PermissionRecord> PermissionRecordByUserId(Guid userId);
    }
}
