/*
 * Passes TraineeTransfer records through to a single repository, with a null-model guard on
 * single-item writes and a zero-id guard on lookup. GetAll eager-loads the source and destination
 * trainee batches together with their trainees, so callers can read both sides of a transfer from
 * the one query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using System.Data.Entity;

namespace BRARERIX.Service.Transaction
{
    public class TraineeTransferService: ITraineeTransferService
    {
        private readonly IRepository<TraineeTransfer> traineeTransferRepository;
        public TraineeTransferService(IRepository<TraineeTransfer> traineeTransferRepository)
        {
            this.traineeTransferRepository = traineeTransferRepository;
        }
        public IQueryable<TraineeTransfer> GetAll()
        {
            // Both the batch and its trainee are included on each side of the transfer. The result
            // is still an unexecuted query, so callers can filter or page it before it runs.
            return traineeTransferRepository.GetAll().Include(x => x.FromTraineeBatch).Include(x => x.FromTraineeBatch.Trainee).Include(x => x.ToTraineeBatch).Include(x => x.ToTraineeBatch.Trainee);
        }
        public TraineeTransfer GetById(int id)
        {
            // An id of 0 returns null without a repository call.
            if (id == 0)
                return null;
            return traineeTransferRepository.GetById(id);
        }
        public void Insert(TraineeTransfer model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTransfer");
            traineeTransferRepository.Insert(model);
        }
        public void Update(TraineeTransfer model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTransfer");
            traineeTransferRepository.Update(model);
        }
        public void Delete(TraineeTransfer model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeTransfer");
            traineeTransferRepository.Delete(model);
        }
        /// <summary>
        /// The list is handed to the repository as a single batch insert.
        /// </summary>
        public void Insert(List<TraineeTransfer> models)
        {
            traineeTransferRepository.Insert(models);
        }
        /// <summary>
        /// Unlike GetAll, this returns the repository's query without the included trainee batches.
        /// It is left unexecuted, so it runs when the caller enumerates it.
        /// </summary>
        public IQueryable<TraineeTransfer> Search(Expression<Func<TraineeTransfer, bool>> predicate)
        {
            return traineeTransferRepository.Search(predicate);
        }
    }
}
