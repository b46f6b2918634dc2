/*
 * Handles trainee assignments one at a time or in batches through a single repository. Insert and
 * Update accept a List, Delete accepts any IEnumerable, and each batch is passed whole to the
 * repository after a null check. GetAll can eager-load each assignment's ReplaceOrInterchanges,
 * while Search filters the repository's GetAll by the caller's predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class TraineeAssignService : ITraineeAssignService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.TraineeAssign> _traineeAssignRepository;

        public TraineeAssignService(IRepository<BRARERIX.Entity.Intake.TraineeAssign> traineeAssignRepository)
        {
            this._traineeAssignRepository = traineeAssignRepository;
            
        }
        #endregion


        public void Delete(TraineeAssign model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
            _traineeAssignRepository.Delete(model);
        }

        public void Delete(IEnumerable<TraineeAssign> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
             // A null sequence throws, but an empty one still reaches the repository. The sequence
             // is handed over without being enumerated here.
             _traineeAssignRepository.Delete(model);
        }

        public IQueryable<TraineeAssign> GetAll(bool include = false)
        {
            var query = _traineeAssignRepository.Table;

            // Include pulls the ReplaceOrInterchanges collection into the same query; without it,
            // the query carries only the assignments.
            if (include)
                query = query.Include(x => x.ReplaceOrInterchanges);

            return query;
        }

        public TraineeAssign GetById(int id)
        {
            // Id 0 yields null with no repository call.
            if (id == 0)
                return null;

            return _traineeAssignRepository.GetById(id);
        }

        public void Insert(List<TraineeAssign> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
            // The list goes to the repository in one call instead of being looped over as single
            // inserts here.
            _traineeAssignRepository.Insert(model);
        }

        public void Insert(TraineeAssign model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
            _traineeAssignRepository.Insert(model);
        }

        public IQueryable<TraineeAssign> Search(Expression<Func<TraineeAssign, bool>> predicate)
        {
            // Search does not apply the ReplaceOrInterchanges Include, even though GetAll can.
            return _traineeAssignRepository.GetAll().Where(predicate);
        }


        public void Update(TraineeAssign model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
            _traineeAssignRepository.Update(model);
        }


        public void Update(List<TraineeAssign> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssign");
            }
            _traineeAssignRepository.Update(model);
        }
    }
}
