/*
 * Defines the operations on AwardedCandidate records. Reads and searches return a composable
 * IQueryable, and Insert has both a single-record form and a list form.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IAwardedCandidateService
    {
        IQueryable<AwardedCandidate> GetAll(bool include = false);
        AwardedCandidate GetById(int id);
        AwardedCandidate GetAwardedCandidateByCandidateId(int id);
        void Insert(AwardedCandidate model);
        /// <summary>
        /// The list overload adds a batch of awarded candidates in one call, so callers do not have
        /// to loop over the single Insert.
        /// </summary>
        void Insert(List<AwardedCandidate> model);
        void Update(AwardedCandidate model);
        void Delete(AwardedCandidate model);
        IQueryable<AwardedCandidate> Search(Expression<Func<AwardedCandidate, bool>> predicate);
    }
}
