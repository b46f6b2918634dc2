/*
 * One trainee line on an MmaInvoice. It holds copied round, batch, trainee, branch and account ids
 * and names, the amount, withdrawal date and cause, and cancelled, pending and deleted flags.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System;
namespace BRARERIX.Entity.Transaction.Mma
{
    /// <summary>
    /// Keyed by long, unlike the int-keyed types around it.
    /// </summary>
    public class MmaTrainee : BaseEntity<long>
    {

        public int MmaInvoiceId { get; set; }
        public virtual MmaInvoice MmaInvoice { get; set; }

        public int RoundId { get; set; }
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public int TraineeBatchId { get; set; }
        public int TraineeId { get; set; }
        public string TraineeNo { get; set; }
        public string TraineeName { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string AccountNo { get; set; }
        public DateTime? WithDrawnDate { get; set; }
        /// <summary>
        /// WithDrawnCause is a string here, whereas InvoiceDetail holds the cause as int?.
        /// </summary>
        public string WithDrawnCause { get; set; }
        public decimal Amount { get; set; }
        public bool MmaCancelled { get; set; }
        public string Note { get; set; }
        public bool IsPending { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
