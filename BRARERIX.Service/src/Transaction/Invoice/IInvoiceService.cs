/*
 * Invoice service for batches. It reads invoice setups and class session hours, builds invoice
 * details and per-trainee sums filtered by date range or by an hours window, and checks which
 * course schedules have matured. It also stores invoice statuses, PC invoice summaries and invoice
 * adjustments, and computes adjustments from a current invoice's trainee sums up to a last date,
 * with Cf variants beside the regular ones.
 */
namespace BRARERIX.Service.Transaction.Invoice
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRARERIX.Entity.Transaction.Invoice;
    using System.Linq.Expressions;
    using BRARERIX.Entity.Schedule;

    public interface IInvoiceService
    {
        IQueryable<InvoiceSetup> GetInvoiceSetups();
        decimal GetClassSessionHours(int batchId);
        /// <summary>
        /// Date bounds are nullable; a later overload filters the same batches by a decimal hours
        /// window instead.
        /// </summary>
        List<InvoiceDetail> GetInvoiceDetail(int[] batchId, DateTime? fromDate, DateTime? toDate);

        /// <summary>
        /// This overload returns object, so callers must cast the result to use it.
        /// </summary>
        object GetInvoiceDetail(int batchId);
        void GetInvoiceTraineeSum(int batchId);
        /// <summary>
        /// The matured-schedule checks map CourseSchedule entries of a batch to a bool flag; this
        /// variant also takes an array of raise hours.
        /// </summary>
        Dictionary<CourseSchedule, bool> IsMaturedClassScheduleByCfBatch(int batchId, int[] raiseHour);
        Dictionary<CourseSchedule, bool> IsMaturedClassScheduleByBatch(int batchId);
        Dictionary<CourseSchedule, bool> IsMaturedCfClassScheduleByBatch(int batchId);
        /// <summary>
        /// Four trainee-sum overloads: date range with or without an int starting hour, and a
        /// decimal from/to hours window.
        /// </summary>
        List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, DateTime? fromDate, DateTime? toDate, int fromHours);
        List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, DateTime? fromDate, DateTime? toDate);
        List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, decimal fromHours, decimal toHours);
        List<InvoiceDetail> GetInvoiceDetail(int[] batchId, decimal fromHours, decimal toHours);
        List<InvoiceTraineeSum> GetCfInvoiceTraineeSum(int[] batchId, decimal fromHours, decimal toHours);
        IQueryable<InvoiceStatus> GetAllInvoices(bool inculde = false);
        List<InvoiceStatus> GetInvoices(int batchId, bool include = false);
        /// <summary>
        /// fromDate and todate default to null, so a round and course type alone are enough to call
        /// it.
        /// </summary>
        List<InvoiceStatus> GetInvoicesByRound(int roundId, int CourseType, DateTime? fromDate = null, DateTime? todate = null);
        InvoiceStatus GetById(int id);
        IQueryable<InvoiceStatus> Search(Expression<Func<InvoiceStatus, bool>> predicate);
        void Insert(InvoiceStatus model);
        void Update(InvoiceStatus model);
        void Delete(InvoiceStatus model);
        /// <summary>
        /// Takes the invoice id and batch id and returns an int invoice number.
        /// </summary>
        int InvoiceNo(int invoiceId, int batchId);

        PcInvoiceSummary GetPcInvoiceSummaryById(int id);
        void InsertPcInvoiceSummary(PcInvoiceSummary model);
        void DeletePcInvoiceSummary(PcInvoiceSummary model);
        IQueryable<PcInvoiceSummary> GetAllPcInvoiceSummary();
        IQueryable<PcInvoiceDetail> GetAllPcInvoiceDetail(bool inclued = false);

        /// <summary>
        /// Adjustment get-by-id and search start in lower case while insert, update and delete
        /// carry an InvoiceAdjustment prefix.
        /// </summary>
        InvoiceAdjustment invoiceAdjustmentGetById(int id);
        void InvoiceAdjustmentInsert(InvoiceAdjustment model);
        void InvoiceAdjustmentUpdate(InvoiceAdjustment model);
        void InvoiceAdjustmentDelete(InvoiceAdjustment model);
        IQueryable<InvoiceAdjustment> invoiceAdjustmentSearch(Expression<Func<InvoiceAdjustment, bool>> predicate);

        /// <summary>
        /// Computes an InvoiceAdjustment from the current invoice's trainee sums and the last
        /// invoice date; the Cf version takes the same inputs.
        /// </summary>
        InvoiceAdjustment GetInvoiceAdjustment(List<InvoiceTraineeSum> currentInvoice, DateTime invoiceLastDate);
        InvoiceAdjustment GetCfInvoiceAdjustment(List<InvoiceTraineeSum> currentInvoice, DateTime invoiceLastDate);
        IQueryable<InvoiceAdjustmentDetail> invoiceAdjustmentDetailSearch(Expression<Func<InvoiceAdjustmentDetail, bool>> predicate);

        /// <summary>
        /// Overloads accept either invoice detail or trainee-sum lists and return nothing.
        /// </summary>
        void GetAdjustedTrainees(List<InvoiceDetail> invoiceDetails);
        void GetAdjustedTrainees(List<InvoiceTraineeSum> invoiceDetails);
        /// <summary>
        /// Per-batch status details come back as a List, alongside an IQueryable of all status
        /// details.
        /// </summary>
        List<InvoiceStatusDetail> GetIvoicesDetailByBatch(int batchId);
        IQueryable<InvoiceStatusDetail> GetAllIvoicesDetail();
    }
}
