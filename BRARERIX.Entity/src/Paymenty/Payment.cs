/*
 * Records one payment for a candidate application with amount, counter number, currency, sender,
 * receiver, service, reference, and transaction id and status.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Entity.Paymenty
{
    public class Payment : BaseEntity<long>
    {
        public int CandidateInformationId { get; set; }

        public CandidateInformation CandidateInformation { get; set; }
        
        public double Amount { get; set; }

        public int Counter { get; set; }

        public string Currency { get; set; }

        public string Receiver { get; set; }

        public string Reference { get; set; }

        public string Sender { get; set; }

        public string Service { get; set; }

        public string TrxId { get; set; }

        public string TrxStatus { get; set; }

        /// <summary>
        /// A TimeSpan here, unlike the string TrxTimestamp in CandidateTransaction, so values moved
        /// between the two need converting.
        /// </summary>
        public TimeSpan TrxTimestamp { get; set; }

    }
}
