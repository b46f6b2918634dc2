/*
 * Trainee withdrawal service: create, read, update, delete and list insert, plain and paged
 * lookups, and helpers returning ids or a count. The paged finders filter by round, batch,
 * withdrawal causes and an optional date range.
 */
namespace BRARERIX.Service.Transaction
{
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction;
using System.Linq.Expressions;
using PagedList;
    
	public interface ITraineeWithdrawlService
	{
        IQueryable<TraineeWithdrawl> GetAll(bool inculde = true);
        /// <summary>
        /// Returns one page via PagedList, while SearchContinued returns a full list.
        /// </summary>
        IPagedList<TraineeWithdrawl> GetAllContinued(int pageNo, int pageSize);
        TraineeWithdrawl GetById(int id);

        /// <summary>
        /// AnyDuplicate and Withheld return id arrays, while Released returns a single int.
        /// </summary>
        int[] AnyDuplicate();
        int[] Withheld();
        int Released();

        void Insert(TraineeWithdrawl model);
        void Insert(List<TraineeWithdrawl> models);
        void Update(TraineeWithdrawl model);
        void Delete(TraineeWithdrawl model);

        /// <summary>
        /// Returns a materialized List rather than a query; isIncluded defaults to true.
        /// </summary>
        List<TraineeWithdrawl> Search(Expression<Func<TraineeWithdrawl, bool>> predicate, bool isIncluded = true);
        List<TraineeWithdrawl> SearchContinued(Expression<Func<TraineeWithdrawl, bool>> predicate);
        /// <summary>
        /// fromDate and toDate are nullable; page defaults to 1 and pageSize to 100, matching
        /// PagedList's one-based page numbering.
        /// </summary>
        IPagedList<TraineeWithdrawl> FindTrainee(int roundId, int batchId, int[] withdrawnCauses, DateTime? fromDate, DateTime? toDate, int page = 1, int pageSize = 100);
        IPagedList<TraineeWithdrawl> FindTraineeContinuingAfterWithdrawn(int roundId, int batchId, int[] withdrawnCauses, DateTime? fromDate, DateTime? toDate, int page = 1, int pageSize = 100);
    }
}
