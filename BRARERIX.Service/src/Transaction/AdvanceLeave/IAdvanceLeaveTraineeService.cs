/*
 * Contract for AdvanceLeaveTrainee persistence, with single and bulk update and an
 * expression-based search.
 */
namespace BRARERIX.Service.Transaction.AdvanceLeave
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction.AdvanceLeave;
using System.Linq.Expressions;

    public interface IAdvanceLeaveTraineeService
    {
        /// <summary>
        /// The include flag defaults to true, so a call without an argument takes the
        /// implementation's include path.
        /// </summary>
        IQueryable<AdvanceLeaveTrainee> GetAll(bool include = true);
        AdvanceLeaveTrainee GetById(int id);
        void Insert(AdvanceLeaveTrainee model);
        void Update(AdvanceLeaveTrainee model);
        /// <summary>
        /// Bulk overload taking a list, so several rows can be updated in one call.
        /// </summary>
        void Update(List<AdvanceLeaveTrainee> model);
        void Delete(AdvanceLeaveTrainee model);
        IQueryable<AdvanceLeaveTrainee> Search(Expression<Func<AdvanceLeaveTrainee, bool>> predicate);
    }
}
