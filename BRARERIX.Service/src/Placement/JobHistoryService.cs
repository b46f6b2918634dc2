/*
 * Wraps two repositories, one for job history records and one for trainee placements, and offers
 * queries and writes over them. The queries load related entities with Include, so callers can
 * read the linked placement, trainee and organization without further loads. GetAll returns a
 * query that has not run yet, while Search and PlacedGraudatesAll run their query and return
 * lists. Each write method throws ArgumentNullException for a null model before passing it to the
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Placement;

namespace BRARERIX.Service.Placement
{
    public class JobHistoryService : IJobHistoryService
    {
        #region Fields

        private readonly IRepository<JobHistory> _traineeJobHistoryRepository;
        private readonly IRepository<TraineePlacement> _traineePlacementRepository;

        #endregion

        public JobHistoryService(IRepository<JobHistory> traineeJobHistoryRepository, IRepository<TraineePlacement> traineePlacementRepository)
        {
            this._traineeJobHistoryRepository = traineeJobHistoryRepository;
            this._traineePlacementRepository = traineePlacementRepository;
        }


        #region Methods

        #region TraineeJobHistory

        /// <summary>
        /// Starts from placements rather than job histories. It loads each placement's JobHistories
        /// collection, its TraineeBatch with the Trainee, and its Organization, then applies the
        /// caller's predicate inside the query and runs it with ToList.
        /// </summary>
        public List<TraineePlacement> PlacedGraudatesAll(Expression<Func<TraineePlacement, bool>> predicate)
        {
            return _traineePlacementRepository.Table.Include(x => x.JobHistories).Include(x => x.TraineeBatch.Trainee).Include(x => x.Organization).Where(predicate).ToList();
        }
        public void Delete(JobHistory model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("TraineeJobHistory");
            //delete 
            _traineeJobHistoryRepository.Update(model);

        }

        /// <summary>
        /// The Include chain is attached to the query, but nothing runs until the caller enumerates
        /// it, so callers can add more filters that still go to the database.
        /// </summary>
        public IQueryable<JobHistory> GetAll()
        {
            return _traineeJobHistoryRepository.GetAll().Include(x => x.TraineePlacement).Include(x => x.Organization).Include(x => x.TraineePlacement.TraineeBatch.Trainee);
        }

        public JobHistory GetById(int id)
        {
            // Id 0 returns null without a repository call; any other value, including a negative
            // one, goes to the repository lookup.
            if (id == 0)
                return null;
            //return
            return _traineeJobHistoryRepository.GetById(id);
        }

        public void Insert(JobHistory model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("TraineeJobHistory");
            //insert
            _traineeJobHistoryRepository.Insert(model);
        }

        public List<JobHistory> Search(Expression<Func<JobHistory, bool>> predicate)
        {
            return _traineeJobHistoryRepository.Table.Include(x => x.TraineePlacement).Include(x => x.TraineePlacement.TraineeBatch.Trainee).Include(x => x.Organization).Where(predicate).ToList();
        }

        public void Update(JobHistory model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("TraineeJobHistory");

            //Update
            _traineeJobHistoryRepository.Update(model);

            

        }
        #endregion
        #endregion
    }

}
