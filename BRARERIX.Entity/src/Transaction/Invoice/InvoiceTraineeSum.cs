/*
 * A plain per-trainee summary for invoicing, not an entity. It gathers batch and course, hours and
 * rate, attendance and marks, withdrawal and transfer, and the amounts payable into one flat row.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceTraineeSum
    {
        public int SerialNo { get; set; }
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public string CourseName { get; set; }
        public decimal CumulativeHours { get; set; }
        public decimal TotalHours { get; set; }
        public decimal HourlyRate { get; set; }
        public int NumberOfTrainee { get; set; }
        public int CompletedHours { get; set; }
        public decimal CompletedDays { get; set; }
        public int TraineeId { get; set; }
        public string TraineeNo { get; set; }
        public string TraineeName { get; set; }
        public int TspId { get; set; }
        public string TspName { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? LastAttendanceDate { get; set; }
        /// <summary>
        /// WithDrawnCause is an int? here, while InvoiceStatusDetail keeps WithdrawnCause as a
        /// string, so copying between them needs a conversion.
        /// </summary>
        public int? WithDrawnCause { get; set; }
        public DateTime? WithDrawnDate { get; set; }
        public DateTime? TransferDate { get; set; }
        public string TransferIndication { get; set; }
        public decimal AccruedCourseHour { get; set; }
        public int AccruedDays { get; set; }
        /// <summary>
        /// CumulativeRetentionAmount is a decimal here but a double in InvoiceStatusDetail, so
        /// moving the value across needs an explicit cast.
        /// </summary>
        public decimal CumulativeRetentionAmount { get; set; }
        public decimal AmountPayable { get; set; }
        /// <summary>
        /// InvoiceHours is null until assigned, and nothing here fixes its length.
        /// </summary>
        public decimal[] InvoiceHours { get; set; }
        public int TotalClassCount { get; set; }

        public int Present { get; set; }
        public int Absent { get; set; }
        public decimal EaMarks { get; set; }
        public decimal ObjectiveMarks { get; set; }
        public decimal DescriptiveMarks { get; set; }

        public decimal AmountPayablePc { get; set; }
        public int AdjustedInvoiceNo { get; set; }
    }
}
