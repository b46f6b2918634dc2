/*
 * Declares access to IntakeExamInvalidId records. It adds an int-scoped query and a list insert to
 * the usual single-record operations.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IIntakeExamInvalidIdService
    {
        IQueryable<IntakeExamInvalidId> GetAll();
        IntakeExamInvalidId GetById(int id);
        /// <summary>
        /// Unlike GetById, this int lookup returns a query, so it can yield zero, one or many
        /// records, and callers can still filter it further.
        /// </summary>
        IQueryable<IntakeExamInvalidId> GetAllByRound(int id);
        void Insert(IntakeExamInvalidId model);
        void Insert(List<IntakeExamInvalidId> model);
        void Update(IntakeExamInvalidId model);
        void Delete(IntakeExamInvalidId model);
        IQueryable<IntakeExamInvalidId> Search(Expression<Func<IntakeExamInvalidId, bool>> predicate);
    }
}
