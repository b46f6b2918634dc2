/*
 * Flat, keyless row that joins a batch and its TSP, a course schedule entry, a class schedule, a
 * daily attendance record, and one trainee with withdrawal and transfer data. It does not derive
 * from BaseEntity.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Emit;
using System;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceDetail
    {
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public int NumberOfTrainee { get; set; }
        public int TspId { get; set; }
        public string TspName { get; set; }
        public int CourseScheduleSerialNo { get; set; }
        /// <summary>
        /// The hour and rate fields are decimal, so fractional hours multiply exactly: for example,
        /// 1.5 hours at a rate of 200 gives 300.0. TotalHours is a stored field, not computed here.
        /// </summary>
        public decimal ContactSessionHours { get; set; }
        public decimal HandSessionHours { get; set; }
        public decimal HourlyRate { get; set; }
        public decimal TotalHours { get; set; }
        public string CompetencyUnit { get; set; }
        public int CourseScheduleId { get; set; }
        public DateTime ScheduleDate { get; set; }
        /// <summary>
        /// ClassScheduleId and DailyAttendanceId are long, while the other ids on this row are int.
        /// </summary>
        public long ClassScheduleId { get; set; }
        public DateTime? ActualDate { get; set; }
        public long DailyAttendanceId { get; set; }
        public int TraineeBatchId { get; set; }
        public int TraineeId { get; set; }
        public string TraineeNo { get; set; }
        public string TraineeName { get; set; }
        public int AttendanceStatus { get; set; }
        /// <summary>
        /// These dates are nullable, so a trainee with no last attendance, withdrawal or transfer
        /// can carry null instead of a default date.
        /// </summary>
        public DateTime? LastAttendanceDate { get; set; }
        public DateTime? WithDrawnDate { get; set; }
        public DateTime? TransferDate { get; set; }
        public string TransferIndication { get; set; }
        public int? WithDrawnCause { get; set; }
        /// <summary>
        /// NotMapped excludes AdjustedInvoiceNo from mapping to a column, so it only carries a
        /// value in memory.
        /// </summary>
        [NotMapped]
        public int AdjustedInvoiceNo { get; set; }
    }
}
