/*
 * One line of an InvoiceAdjustment. It names the invoice and the trainee and records the
 * withdrawal date, the accrued hours and amount, and the deduction.
 */
using Autofac;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceAdjustmentDetail : BaseEntity<int>
    {
        public int InvoiceAdjustmentId { get; set; }
        public virtual InvoiceAdjustment InvoiceAdjustment { get; set; }
        public int Serial { get; set; }
        public int InvoiceNo { get; set; }
        public string TraineeNo { get; set; }
        public DateTime WithdrawnDate { get; set; }
        public int AccruedHours { get; set; }
        public decimal AccruedAmount { get; set; }
        public decimal Deduction { get; set; }
        /// <summary>
        /// NotMapped leaves BatchId out of the database mapping, so its value exists only on the
        /// in-memory object and is not saved with the row.
        /// </summary>
        [NotMapped]
        public int BatchId { get; set; }
    }
}
