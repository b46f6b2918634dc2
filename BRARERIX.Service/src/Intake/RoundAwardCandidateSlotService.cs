/*
 * Exposes award candidate slots through a single repository, adding a null guard to each write and
 * an id-zero shortcut on lookup. Reads return IQueryable, so callers can keep composing the query
 * before it runs.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class RoundAwardCandidateSlotService : IRoundAwardCandidateSlotService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.RoundAwardCandidateSlot> _roundAwardCandidateSlotRepository;

        public RoundAwardCandidateSlotService(IRepository<BRARERIX.Entity.Intake.RoundAwardCandidateSlot> roundAwardCandidateSlotRepository)
        {
            this._roundAwardCandidateSlotRepository = roundAwardCandidateSlotRepository;
            
        }
        #endregion


        public void Delete(RoundAwardCandidateSlot model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAwardCandidateSlot");
            }
            _roundAwardCandidateSlotRepository.Delete(model);
        }

        public IQueryable<RoundAwardCandidateSlot> GetAll()
        {
            // Returns the repository's Table as is, with no filter or Include applied here.
            return _roundAwardCandidateSlotRepository.Table;
        }

        public RoundAwardCandidateSlot GetById(int id)
        {
            // An id of 0 returns null with no repository call.
            if (id == 0)
                return null;

            return _roundAwardCandidateSlotRepository.GetById(id);
        }

        public void Insert(RoundAwardCandidateSlot model)
        {
            if (model == null)
            {
                // Null input throws ArgumentNullException naming the entity; any other entity goes
                // to the repository unchanged.
                throw new ArgumentNullException("RoundAwardCandidateSlot");
            }
            _roundAwardCandidateSlotRepository.Insert(model);
        }

        public IQueryable<RoundAwardCandidateSlot> Search(Expression<Func<RoundAwardCandidateSlot, bool>> predicate)
        {
            // The predicate is appended to GetAll through Queryable.Where, so it becomes part of
            // the deferred query rather than a filter run in memory.
            return _roundAwardCandidateSlotRepository.GetAll().Where(predicate);
        }

        public void Update(RoundAwardCandidateSlot model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAwardCandidateSlot");
            }
            _roundAwardCandidateSlotRepository.Update(model);
        }        
    }
}
