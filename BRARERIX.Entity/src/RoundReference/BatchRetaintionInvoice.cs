/*
 * Records, per batch, an optional alert date and an optional closure date; either may be null, and
 * nothing here orders one before the other.
 */
using System;

namespace BRARERIX.Entity.RoundReference
{
    public class BatchRetaintionInvoice : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public DateTime? RetaintionInvoiceAlertDate { get; set; }
        public DateTime? RetaintionInvoiceClosureDate { get; set; }
    }
}
