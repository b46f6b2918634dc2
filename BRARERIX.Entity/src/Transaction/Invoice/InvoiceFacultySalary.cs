/*
 * Snapshot of one faculty-salary invoice for a batch, with addressee, course, trainee count,
 * total, amount in words, and TSP and signatory text.
 */
using Autofac;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction.Invoice
{
    /// <summary>
    /// NotMapped on the class keeps the whole type out of the database mapping, even though it
    /// derives from BaseEntity and has a Batch navigation property. Instances therefore exist only
    /// in memory.
    /// </summary>
    [NotMapped]
    public class InvoiceFacultySalary : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InvoiceTo { get; set; }
        public string CourseName { get; set; }
        public int NumberOfTrainees { get; set; }
        public decimal TotalAmount { get; set; }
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
