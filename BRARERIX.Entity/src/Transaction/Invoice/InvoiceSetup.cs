/*
 * Invoice settings for one Round and course type. They cover whether adjustments are enabled, the
 * withdrawal count and percentage thresholds, the consulting fee, an interval type, and the hour
 * and day values stored beside it.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceSetup : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public virtual Round Round { get; set; }

        public int CourseTypeId { get; set; }
        public bool AdjustmentEnabled { get; set; }
        public int MinimumWithdrawnCountForAdjustment { get; set; }
        /// <summary>
        /// WithdrawnPercentage and ConsultingFee are double, while invoice amounts on the other
        /// types are decimal, so C# needs an explicit cast to combine them.
        /// </summary>
        public double WithdrawnPercentage { get; set; }
        public double ConsultingFee { get; set; }
        public int InvoiceRaiseIntervalType { get; set; }
        public int HourlyBasisInvoiceHours { get; set; }
        public int DateBasisInvoiceDay { get; set; }
        public int DayBasisInvoiceDay { get; set; }

        /// <summary>
        /// Each list of withdrawal ids is held as one string, so code that reads them has to split
        /// and parse the text.
        /// </summary>
        public string WithdrawnIdsDeductionApplicable { get; set; }
        public string WithdrawnIdsDeductionNotApplicable { get; set; }
    }
}
