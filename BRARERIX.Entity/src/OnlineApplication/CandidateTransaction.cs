/*
 * Stores one payment transaction tied to a candidate application: amount, counter, currency,
 * sender, receiver, service, reference, and the transaction id and status as strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.OnlineApplication
{
    public class CandidateTransaction : BaseEntity<int>
    {
        public virtual CandidateInformation CandidateInformation { get; set; }

        public Double Amount { get; set; }

        public string Counter { get; set; }

        public string Currency { get; set; }

        public string Receiver { get; set; }

        public string Reference { get; set; }

        public string Sender { get; set; }

        public string Service { get; set; }

        public string TrxId { get; set; }

        public string TrxStatus { get; set; }

        /// <summary>
        /// Kept as text, separate from the DateTime in TrxDateTime; nothing here keeps the two
        /// consistent.
        /// </summary>
        public string TrxTimestamp { get; set; }

        public DateTime TrxDateTime { get; set; }
    }
}
