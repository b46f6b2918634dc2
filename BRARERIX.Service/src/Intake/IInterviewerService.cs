/*
 * Provides the create, read, update, delete and filtered-query operations for Interviewer records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IInterviewerService
    {
        IQueryable<Interviewer> GetAll();
        Interviewer GetById(int id);
        void Insert(Interviewer model);
        void Update(Interviewer model);
        void Delete(Interviewer model);
        /// <summary>
        /// Accepts an expression tree and returns a query, so the filter can be combined with
        /// further LINQ operators before execution.
        /// </summary>
        IQueryable<Interviewer> Search(Expression<Func<Interviewer, bool>> predicate);
    }
}
