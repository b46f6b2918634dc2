/*
 * Reads and writes FeedbackTrainee rows through one repository. Every query returns a deferred
 * IQueryable, so callers can add filters or paging before anything runs. The parameterless GetAll
 * eager-loads the trainee batch, its batch and its trainee. The filtered overload,
 * GetAllByTraineeBatchId and Search start from the repository's GetAll and add Where clauses to
 * it.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Feedback;
using System.Data.Entity;

namespace BRARERIX.Service.Transaction.Feedback
{
    public class FeedbackService : IFeedbackService
    {
        private readonly IRepository<FeedbackTrainee> _feedbackTraineeRepository;

        public FeedbackService(IRepository<FeedbackTrainee> feedbackTraineeRepository) 
        {
            _feedbackTraineeRepository = feedbackTraineeRepository;
        }

        public IQueryable<FeedbackTrainee> GetAll()
        {
             // Include works on Table, so the related rows come back in the same query and are not
             // loaded later one row at a time.
             return _feedbackTraineeRepository.Table.Include(x => x.TraineeBatch).Include(x => x.TraineeBatch.Batch).Include(x => x.TraineeBatch.Trainee);
        }

        /// <summary>
        /// Each null argument skips its filter, and the filters that remain are combined with AND.
        /// For example, roundId 3, batchId null and feedbackStatusId 2 add two Where clauses. This
        /// overload adds no Include.
        /// </summary>
        public IQueryable<FeedbackTrainee> GetAll(int? roundId, int? batchId, int? feedbackStatusId)
        {
            var list = _feedbackTraineeRepository.GetAll();

            if (roundId != null)
            {
                // The navigation path is used only inside the query expression, so it becomes
                // joins in the generated query rather than loading the related entities.
                list = list.Where(x => x.TraineeBatch.Batch.RoundCourse.RoundId == roundId.Value);
            }

            if (batchId != null)
            {
                list = list.Where(x => x.TraineeBatch.BatchId == batchId.Value);
            }

            if (feedbackStatusId != null)
            {
                list = list.Where(x => x.FeedbackStatusId == feedbackStatusId.Value);
            }

            return list;
        }

        public IQueryable<FeedbackTrainee> GetAllByTraineeBatchId(int traineeBatchId)
        {
            return _feedbackTraineeRepository.GetAll().Where(x => x.TraineeBatchId == traineeBatchId);
        }

        public FeedbackTrainee GetById(int id)
        {
            // An id of 0 means "no record" and returns null without calling the repository.
            if (id == 0)
                return null;
            
            return _feedbackTraineeRepository.GetById(id);
        }

        public void Insert(FeedbackTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("Feedback Trainee");

            _feedbackTraineeRepository.Insert(model);
        }

        public void Update(FeedbackTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("Feedback Trainee");

            _feedbackTraineeRepository.Update(model);
        }

        public void Delete(FeedbackTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("Feedback Trainee");

            _feedbackTraineeRepository.Delete(model);
        }

        /// <summary>
        /// Taking an Expression rather than a Func lets the predicate become part of the query sent
        /// to the store instead of running in memory.
        /// </summary>
        public IQueryable<FeedbackTrainee> Search(System.Linq.Expressions.Expression<Func<FeedbackTrainee, bool>> predicate)
        {
            return _feedbackTraineeRepository.GetAll().Where(predicate);
        }

    }
}
