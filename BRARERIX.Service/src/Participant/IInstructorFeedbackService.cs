/*
 * Declares the create, read, update, delete and predicate-search operations for InstructorFeedback
 * records.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public interface IInstructorFeedbackService
    {
        IQueryable<InstructorFeedback> GetAll();
        InstructorFeedback GetById(int id);
        void Insert(InstructorFeedback model);
        void Update(InstructorFeedback model);
        void Delete(InstructorFeedback model);
        /// <summary>
        /// The predicate is an expression tree, so a LINQ provider can translate the filter before
        /// any rows are read.
        /// </summary>
        IQueryable<InstructorFeedback> Search(Expression<Func<InstructorFeedback, bool>> predicate);
    }
}
