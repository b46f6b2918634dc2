/*
 * Declares batch storage and lookups. Besides single-entity operations, it offers an Update for a
 * list of batches, a lookup of a batch's TrainingServiceProvider and two GetBatchWithClosingDate
 * overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface IBatchService
    {
        IQueryable<Batch> GetAll(bool include = true);
        IQueryable<Batch> GetAllWithoutLogin(bool Include = false);

        /// <summary>
        /// Takes its id as object rather than int, so the compiler does not check that the caller's
        /// value is an integer.
        /// </summary>
        Batch PreviousBatchGetById(object id);

        Batch GetById(int id);
        void Insert(Batch model);
        void Update(Batch model);
        void Update(List<Batch> model);
        void Delete(Batch model);
        List<Batch> Search(Expression<Func<Batch, bool>> predicate);
        TrainingServiceProvider GetTspByBatch(int batchId);
        IQueryable<Batch> GetBatchWithClosingDate(int[] roundId, int[] tsps, int[] courses, int isClassCompleted = 0, DateTime? retainmentRaiseDate = null);
        IQueryable<Batch> GetBatchWithClosingDate(DateTime? closingDate, bool isClassCompleted = false);
    }
}
