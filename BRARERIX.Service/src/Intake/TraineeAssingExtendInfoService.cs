/*
 * Wraps one repository of TraineeAssingExtendInfo records with null-checked insert, update and
 * delete, a GetById that returns null for id 0, and queryable reads. GetAll returns the
 * repository's Table and Search filters its GetAll, both as deferred queries.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class TraineeAssingExtendInfoService : ITraineeAssingExtendInfoService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.TraineeAssingExtendInfo> _traineeAssingExtendInfoRepository;

        public TraineeAssingExtendInfoService(IRepository<BRARERIX.Entity.Intake.TraineeAssingExtendInfo> traineeAssingExtendInfoRepository)
        {
            this._traineeAssingExtendInfoRepository = traineeAssingExtendInfoRepository;
            
        }
        #endregion

 
        public void Delete(TraineeAssingExtendInfo model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssingExtendInfo");
            }
            _traineeAssingExtendInfoRepository.Delete(model);
        }

        public IQueryable<TraineeAssingExtendInfo> GetAll()
        {
            // No filter or Include is applied; callers can compose further clauses before the
            // query runs.
            return _traineeAssingExtendInfoRepository.Table;
        }

        public TraineeAssingExtendInfo GetById(int id)
        {
            // Id 0 returns null and skips the repository.
            if (id == 0)
                return null;

            return _traineeAssingExtendInfoRepository.GetById(id);
        }

        public void Insert(TraineeAssingExtendInfo model)
        {
            if (model == null)
            {
                // Throwing on null keeps the repository from receiving a null entity; Delete and
                // Update do the same.
                throw new ArgumentNullException("TraineeAssingExtendInfo");
            }
            _traineeAssingExtendInfoRepository.Insert(model);
        }

        public IQueryable<TraineeAssingExtendInfo> Search(Expression<Func<TraineeAssingExtendInfo, bool>> predicate)
        {
            // The predicate is added with Queryable.Where, so it stays part of the deferred query
            // rather than being run over items in memory.
            return _traineeAssingExtendInfoRepository.GetAll().Where(predicate);
        }

        public void Update(TraineeAssingExtendInfo model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeAssingExtendInfo");
            }
            _traineeAssingExtendInfoRepository.Update(model);
        }
    }
}
