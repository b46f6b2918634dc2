/*
 * Links one InvoiceStatus to a PcInvoiceSummary and records the TSP payable amount and the amount
 * for that invoice, with a creation date and a deletion flag.
 */
using System;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class PcInvoiceDetail : BaseEntity<int>
    {
        public int PcInvoiceSummaryId { get; set; }
        public virtual PcInvoiceSummary PcInvoiceSummary { get; set; }
        public int InvoiceStatusId { get; set; }
        public virtual InvoiceStatus InvoiceStatus { get; set; }
        public decimal TspPayableAmount { get; set; }
        public decimal Amount { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
