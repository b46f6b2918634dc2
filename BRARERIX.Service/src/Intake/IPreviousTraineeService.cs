/*
 * Declares the create, read, update, delete and predicate-search operations for PreviousTrainee
 * records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IPreviousTraineeService
    {
        /// <summary>
        /// Returns a query rather than a materialised list, so callers can narrow or page it before
        /// it runs.
        /// </summary>
        IQueryable<PreviousTrainee> GetAll();
        PreviousTrainee GetById(int id);
        void Insert(PreviousTrainee model);
        void Update(PreviousTrainee model);
        void Delete(PreviousTrainee model);
        IQueryable<PreviousTrainee> Search(Expression<Func<PreviousTrainee, bool>> predicate);
    }
}
