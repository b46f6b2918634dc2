/*
 * Monthly maintenance allowance service over invoices (MmaInvoice) and their trainee lines
 * (MmaTrainee). Both get create, read, update and delete, and a search that returns a materialized
 * List rather than an IQueryable. Further methods produce eligible, pending and not-eligible
 * trainees for dates and a trainee's history.
 */
namespace BRARERIX.Service.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRARERIX.Entity.Participant;
    using BRARERIX.Entity.Transaction.Mma;
    using System.Linq.Expressions;

    public interface IMonthlyMaintenanceAllowanceService
    {
        IQueryable<MmaInvoice> GetAll();
        MmaInvoice GetById(int id);
        void Insert(MmaInvoice model);
        void Update(MmaInvoice model);
        void Delete(MmaInvoice model);
        List<MmaInvoice> Search(Expression<Func<MmaInvoice, bool>> predicate);

        IQueryable<MmaTrainee> GetDetailAll();
        MmaTrainee GetDetailById(int id);
        void DetailInsert(MmaTrainee model);
        void DetailUpdate(MmaTrainee model);
        void DetailDelete(MmaTrainee model);
        List<MmaTrainee> DetailSearch(Expression<Func<MmaTrainee, bool>> predicate);

        /// <summary>
        /// Filters by round, batch, trainee number and date range, and also takes a decimal amount.
        /// </summary>
        List<MmaTrainee> GetEligibleTrainees(int roundNo , int batchNo , string traineeNo , DateTime fromDate, DateTime toDate,decimal amount);
        List<MmaTrainee> GetTraineeHistory(string traineeNo);
        /// <summary>
        /// Returns TraineeBatch entries, not MmaTrainee rows.
        /// </summary>
        List<TraineeBatch> GetNotEligibleTrainees(DateTime fromDate, DateTime toDate);
        /// <summary>
        /// Takes a set of trainee ids with the MMA date and id and an int amount, returning
        /// MmaTrainee rows.
        /// </summary>
        List<MmaTrainee> GetPendingTrainee(HashSet<int> traineeIds, DateTime mmaDate, int MmaId, int amount);
    }
}
