/*
 * Groups one adjustment voucher with the invoice statuses it affects and the detail rows that make
 * it up.
 */
using Autofac;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceAdjustment : BaseEntity<int>
    {
        public int AdjustmentVoucherNo { get; set; }
        /// <summary>
        /// AdjustmentAmount and TotalAdjustmentAmount are both stored values; neither is summed
        /// from InvoiceAdjustmentDetails here.
        /// </summary>
        public decimal AdjustmentAmount { get; set; }
        public decimal TotalAdjustmentAmount { get; set; }
        public virtual ICollection<InvoiceStatus> InvoiceStatuses { get; set; }
        public virtual ICollection<InvoiceAdjustmentDetail> InvoiceAdjustmentDetails { get; set; }
    }
}
