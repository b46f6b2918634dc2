/*
 * Header for a group of PcInvoiceDetail rows. It covers a round, a course type and an optional
 * start and end period, and carries stored totals, a note and a deletion flag.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class PcInvoiceSummary : BaseEntity<int>
    {
        public int InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public int RoundId { get; set; }
        /// <summary>
        /// The totals are stored fields and nothing here sums them from PcInvoiceDetails, so their
        /// agreement with the detail rows depends on the code that writes them.
        /// </summary>
        public decimal TotalTspPayableAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public int CourseTypeId { get; set; }
        public DateTime? PeriodStart { get; set; }
        public DateTime? PeriodEnd { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Note { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }

        public virtual ICollection<PcInvoiceDetail> PcInvoiceDetails { get; set; }
    }
}
