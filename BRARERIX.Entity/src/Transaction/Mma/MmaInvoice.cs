/*
 * One invoice dated by MmaDate, with an invoice number, a reference, an optional invoice date, a
 * deletion flag and the MmaTrainee rows it covers.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Transaction.Mma
{
    public class MmaInvoice : BaseEntity<int>
    {
        public DateTime MmaDate { get; set; }
        public int InvoiceNo { get; set; }
        public string ReferenceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// IsPendingListCreated is a separate flag; nothing here derives it from the IsPending
        /// values on MmaTrainees.
        /// </summary>
        public bool IsPendingListCreated { get; set; }
        public virtual ICollection<MmaTrainee> MmaTrainees { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
