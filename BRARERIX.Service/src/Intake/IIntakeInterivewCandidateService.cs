/*
 * Declares the standard data-access contract for IntakeInterivewCandidate records: listing, lookup
 * by id, insert, update, delete and predicate search.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IIntakeInterivewCandidateService
    {
        IQueryable<IntakeInterivewCandidate> GetAll();
        /// <summary>
        /// Returns a single entity. What happens for an unknown id is left to the implementation.
        /// </summary>
        IntakeInterivewCandidate GetById(int id);
        void Insert(IntakeInterivewCandidate model);
        void Update(IntakeInterivewCandidate model);
        void Delete(IntakeInterivewCandidate model);
        IQueryable<IntakeInterivewCandidate> Search(Expression<Func<IntakeInterivewCandidate, bool>> predicate);
    }
}
