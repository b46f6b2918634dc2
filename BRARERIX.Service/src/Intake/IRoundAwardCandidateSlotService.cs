/*
 * Declares the create, read, update, delete and predicate-search operations for
 * RoundAwardCandidateSlot records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRoundAwardCandidateSlotService
    {
        /// <summary>
        /// Returns an IQueryable, so filtering and paging added by callers can still be translated
        /// before enumeration.
        /// </summary>
        IQueryable<RoundAwardCandidateSlot> GetAll();
        RoundAwardCandidateSlot GetById(int id);
        void Insert(RoundAwardCandidateSlot model);
        void Update(RoundAwardCandidateSlot model);
        void Delete(RoundAwardCandidateSlot model);
        IQueryable<RoundAwardCandidateSlot> Search(Expression<Func<RoundAwardCandidateSlot, bool>> predicate);
    }
}
