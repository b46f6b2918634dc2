/*
 * One report row of amounts payable for a round in an invoice year and month, split into full, Tsp
 * and Pc parts, plus adjustment and total.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Reporting
{
    /// <summary>
    /// NotMapped gives this class no table of its own; TotalPayable is a stored value, not computed
    /// from the parts here.
    /// </summary>
    [NotMapped]
    public class RoundMonthWiseFinancialStatment : BaseEntity<int>
    {
        public int Type { get; set; }
        public int InvoiceYear { get; set; }
        public int InvoiceMonth { get; set; }
        public int RoundId { get; set; }
        public Decimal AmountPayableFull { get; set; }
        public Decimal AmountPayableTsp { get; set; }
        public Decimal AmountPayablePc { get; set; }
        public Decimal TotalAdjustmentAmount { get; set; }
        public Decimal TotalPayable { get; set; }
        
    }
}
