/*
 * Snapshot of one courseware invoice for a batch module. It records the addressee, the courseware,
 * rate, quantity and total, the amount in words, and the TSP and signatory text. Names and
 * addresses are stored as text on this row beside BatchId, rather than read through the Batch
 * navigation.
 */
using Autofac;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceCourseware : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InvoiceTo { get; set; }
        public string CourseName { get; set; }
        public int ModuleId { get; set; }
        public string ModuleName { get; set; }
        public DateTime ModuleStartingDate { get; set; }
        public int NumberOfTrainees { get; set; }
        public string CoursewareName { get; set; }
        public decimal Rate { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// TotalAmount is stored rather than computed from Rate and Quantity. For example, Rate 250
        /// and Quantity 4 give 1000 only if the code writing the row sets it that way.
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// Text form of the total, kept separately; nothing here checks it against TotalAmount.
        /// </summary>
        public string AmountInWords { get; set; }
        public string TspName { get; set; }
        public string TspShortName { get; set; }
        public string TspAddress { get; set; }
        public string BcName { get; set; }
        public string BcDesignation { get; set; }
        public DateTime CreatedDate { get; set; }
        public Guid? UserId { get; set; }


    }
}
