/*
 * Serves interview criteria set masters through one repository and can eager-load their five
 * RoundInterviewCriteriaSetOn collections. GetAll and Search build the same Include chain when
 * include is true, and Search then adds the caller's predicate. GetById, Insert, Update and Delete
 * pass straight through, guarded against null and id 0.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class RoundInterviewCriteriaSetMasterService : IRoundInterviewCriteriaSetMasterService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.RoundInterviewCriteriaSetMaster> _roundInterviewCriteriaSetMasterRepository;

        public RoundInterviewCriteriaSetMasterService(IRepository<BRARERIX.Entity.Intake.RoundInterviewCriteriaSetMaster> roundInterviewCriteriaSetMasterRepository)
        {
            this._roundInterviewCriteriaSetMasterRepository = roundInterviewCriteriaSetMasterRepository;
            
        }
        #endregion

        #region Public Behavior 


        public IQueryable<RoundInterviewCriteriaSetMaster> GetAll(bool include=false)
        {
            var query =  _roundInterviewCriteriaSetMasterRepository.Table;
            if (include)
            {
                // Each Include adds one collection navigation to the same query. Leaving include
                // false returns the masters alone and keeps the query smaller.
                query = query.Include(x => x.RoundInterviewCriteriaSetOnCites)
                    .Include(x => x.RoundInterviewCriteriaSetOnGenders)
                    .Include(x => x.RoundInterviewCriteriaSetOnMaritalStatuses)
                    .Include(x => x.RoundInterviewCriteriaSetOnMastersStatuses)
                    .Include(x => x.RoundInterviewCriteriaSetOnSubjects);
            }
            return query;
        }

        public RoundInterviewCriteriaSetMaster GetById(int id)
        {
            // Zero means no id, so null comes back without querying.
            if (id == 0)
                return null;

            return _roundInterviewCriteriaSetMasterRepository.GetById(id);
        }

        public void Insert(RoundInterviewCriteriaSetMaster model)
        {
            if (model == null)
            {
                // Insert, Update and Delete all reject null with ArgumentNullException naming the
                // entity type before the repository is called.
                throw new ArgumentNullException("RoundInterviewCriteriaSetMaster");
            }
            _roundInterviewCriteriaSetMasterRepository.Insert(model);
        }

        public IQueryable<RoundInterviewCriteriaSetMaster> Search(Expression<Func<RoundInterviewCriteriaSetMaster, bool>> predicate, bool include = false)
        {
            var query = _roundInterviewCriteriaSetMasterRepository.Table;
            if (include)
            {
                // This chain matches the one in GetAll, so a collection added there must be added
                // here too for both paths to load the same graph.
                query = query.Include(x => x.RoundInterviewCriteriaSetOnCites)
                    .Include(x => x.RoundInterviewCriteriaSetOnGenders)
                    .Include(x => x.RoundInterviewCriteriaSetOnMaritalStatuses)
                    .Include(x => x.RoundInterviewCriteriaSetOnMastersStatuses)
                    .Include(x => x.RoundInterviewCriteriaSetOnSubjects);
            }
            // The Includes are applied before the filter, and both stay deferred until the caller
            // enumerates the result.
            query = query.Where(predicate);
            return query;
        }

        public void Update(RoundInterviewCriteriaSetMaster model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundInterviewCriteriaSetMaster");
            }
            _roundInterviewCriteriaSetMasterRepository.Update(model);
        }


        public void Delete(RoundInterviewCriteriaSetMaster model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundInterviewCriteriaSetMaster");
            }
            _roundInterviewCriteriaSetMasterRepository.Delete(model);
        }

        #endregion
    }
}
