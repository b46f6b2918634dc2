/*
 * One raised invoice for a batch. It records completed hours, a serial number, raised and paid
 * dates and amounts with parallel Pc-prefixed values, retainment flags and an optional adjustment.
 * It connects to InvoiceAdjustment through InvoiceAdjustmentId, and to InvoiceStatusExtend, its
 * detail rows and the PcInvoiceDetail rows that point back to it. The detail collection is created
 * on first read, so callers can add to it without a null check.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceStatus : BaseEntity<int>
    {
        /// <summary>
        /// Backing field for InvoiceStatusDetails; the getter below fills it when it is null.
        /// </summary>
        private ICollection<InvoiceStatusDetail> _invoiceStatusDetails;
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public decimal CompletedHours { get; set; }
        public bool Status { get; set; }
        public int Serial { get; set; }
        public DateTime RaisedDate { get; set; }
        public DateTime? PcRaisedDate { get; set; }
        public DateTime? PaidDate { get; set; }
        public DateTime? PcPaidDate { get; set; }
        /// <summary>
        /// RaisedAmount and PcRaisedAmount are non-nullable and read 0 when unset. PaidAmount and
        /// AdjustableAmount are nullable, so "not set" can be told apart from a paid amount of
        /// zero.
        /// </summary>
        public decimal RaisedAmount { get; set; }
        public decimal PcRaisedAmount { get; set; }
        public decimal? PaidAmount { get; set; }
        public decimal? AdjustableAmount { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Nullable foreign key for the InvoiceAdjustment navigation below; null means the invoice
        /// has no adjustment.
        /// </summary>
        public int? InvoiceAdjustmentId { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public virtual InvoiceStatusExtend InvoiceStatusExtend { get; set; }
        public virtual InvoiceAdjustment InvoiceAdjustment { get; set; }
        public virtual ICollection<InvoiceStatusDetail> InvoiceStatusDetails
        {
            // When the field is null the getter stores and returns a new List, so even after null
            // is assigned the next read gives an empty collection rather than null.
            get { return _invoiceStatusDetails ?? (_invoiceStatusDetails = new List<InvoiceStatusDetail>()); }
            set { _invoiceStatusDetails = value; }
        }
        /// <summary>
        /// Deleted and DeleteDate are separate fields; this type does not set one from the other.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public bool IsRetainment { get; set; }
        public bool IsRetainmentTsp { get; set; }
        /// <summary>
        /// RestAdjustableAmount, AdjustedAmount and ReferenceAdjustableInvoiceId are all nullable,
        /// so a row can leave any of them unset.
        /// </summary>
        public decimal? RestAdjustableAmount { get; set; }
        public decimal? AdjustedAmount { get; set; }
        public int? ReferenceAdjustableInvoiceId { get; set; }
        /// <summary>
        /// either TSP raised or BC raised on BehalfOf(b/o) TSP
        /// </summary>
        public bool TspInvoiceRaised { get; set; }
        public Guid? UserId { get; set; }

        public virtual ICollection<PcInvoiceDetail> PcInvoiceDetails { get; set; }

        public bool IsPublic { get; set; }
    }
}
