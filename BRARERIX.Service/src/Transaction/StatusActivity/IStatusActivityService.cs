/*
 * Declares the contract for fetching, inserting, updating, deleting and filtering StatusApprovel
 * records, returning either composable queries or materialized lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Data;
using BRARERIX.Entity.Transaction.StatusActivity;

namespace BRARERIX.Service.Transaction.StatusActivity
{
    public interface IStatusActivityService
    {
        IQueryable<StatusApprovel> GetAll();
        StatusApprovel GetById(int id);
        void Insert(StatusApprovel model);
        void Update(StatusApprovel model);
        void Delete(StatusApprovel model);

        /// <summary>
        /// Returns a List, unlike the predicate overload, whose IQueryable result lets callers add
        /// further operators before execution.
        /// </summary>
        List<StatusApprovel> Search(int? roundId, int? batchId, DateTime? fromDate, DateTime? toDate, int? messageStatus);
        IQueryable<StatusApprovel> Search(System.Linq.Expressions.Expression<Func<StatusApprovel, bool>> predicate);
    }
}
