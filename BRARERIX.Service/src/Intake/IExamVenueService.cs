/*
 * Sets out the create, read, update, delete and search operations for ExamVenue records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IExamVenueService
    {
        /// <summary>
        /// Returns a query rather than a list, so callers can add filters, sorting or paging before
        /// it is enumerated.
        /// </summary>
        IQueryable<ExamVenue> GetAll();
        ExamVenue GetById(int id);
        void Insert(ExamVenue model);
        void Update(ExamVenue model);
        void Delete(ExamVenue model);
        IQueryable<ExamVenue> Search(Expression<Func<ExamVenue, bool>> predicate);
    }
}
