/*
 * Per-batch switches that hold back invoice raising, one general and one for retainment, with a
 * cause text and the date a mail was sent.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceRaiseRestriction : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public bool Restriction { get; set; }
        public bool RetaintmentRestriction { get; set; }
        public string RestrictionCause { get; set; }
        /// <summary>
        /// Nullable; null means no send date has been recorded.
        /// </summary>
        public DateTime? MailSentDate { get; set; }
    }
}
