/*
 * Contract for FeedbackTrainee records: create, read, update and delete, filtered and
 * per-trainee-batch queries, and expression-based search.
 */
namespace BRARERIX.Service.Transaction.Feedback
{
using System;
using System.Linq;
using BRARERIX.Entity.Transaction.Feedback;
using System.Linq.Expressions;

	public interface IFeedbackService
	{
		IQueryable<FeedbackTrainee> GetAll();
        /// <summary>
        /// All three filters are nullable ints, so any mix of round, batch and feedback status
        /// values can be passed.
        /// </summary>
        IQueryable<FeedbackTrainee> GetAll(int? roundId, int? batchId, int? feedbackStatusId);
        IQueryable<FeedbackTrainee> GetAllByTraineeBatchId(int traineeBatchId);
        FeedbackTrainee GetById(int id);
        void Insert(FeedbackTrainee model);
        void Update(FeedbackTrainee model);
        void Delete(FeedbackTrainee model);

        IQueryable<FeedbackTrainee> Search(Expression<Func<FeedbackTrainee, bool>> predicate);
    }
}
