/*
 * Declares the create, read, update, delete and predicate-search operations for RejectionGround
 * records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRejectionGroundService
    {
        IQueryable<RejectionGround> GetAll();
        /// <summary>
        /// Returns one record for the given id. Behaviour for a missing id is left to the
        /// implementation.
        /// </summary>
        RejectionGround GetById(int id);
        void Insert(RejectionGround model);
        void Update(RejectionGround model);
        void Delete(RejectionGround model);
        IQueryable<RejectionGround> Search(Expression<Func<RejectionGround, bool>> predicate);
    }
}
