/*
 * Stores one trainee's line within an invoice status. It covers attendance counts and marks per
 * assessment part for the regular, mid-term, retake and special sittings. It also holds withdrawal
 * and transfer details and the hours and amounts that determine what is payable. Pass marks, and
 * the flags saying which parts are in use, are held on each line beside the marks.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceStatusDetail : BaseEntity<int>
    {
        public int SerialNo { get; set; }

        public int InvoiceStatusId { get; set; }
        public virtual InvoiceStatus InvoiceStatus { get; set; }

        public int TraineeId { get; set; }
        public string TraineeNo { get; set; }
        public string TraineeName { get; set; }
        public int PresentCount { get; set; }
        public int AbsentCount { get; set; }

        public int ExaminationMarksEntry { get; set; }
        public DateTime? ExamDateAbsent { get; set; }
        public DateTime? ExamDateRetake { get; set; }
        public DateTime? ExamDateSpecial { get; set; }
        /// <summary>
        /// Regular marks are non-null ints while retake and special marks are nullable, so a
        /// missing retake reads as null rather than 0; mid-term values are nullable decimals.
        /// </summary>
        public int EaMark { get; set; }
        public decimal? EaMidTerm { get; set; }
        public int? EaMarkRetake { get; set; }
        public int? EaMarkSpecial { get; set; }
        public int ObjectiveMark { get; set; }
        public decimal? ObjectiveMidTerm { get; set; }
        public int? ObjectiveMarkRetake { get; set; }
        public int? ObjectiveMarkSpecial { get; set; }
        public int DescriptiveMark { get; set; }
        public decimal? DescriptiveMidTerm { get; set; }
        public int? DescriptiveMarkRetake { get; set; }
        public int? DescriptiveMarkSpecial { get; set; }
        public decimal? MidtermEaMarks { get; set; }
        public decimal? MidtermObjectiveMarks { get; set; }
        public int ResultStatus { get; set; }

        public DateTime? WithdrawnDate { get; set; }
        public string WithdrawnCause { get; set; }

        public DateTime? TransferDate { get; set; }
        public string TransferIndicator { get; set; }
        public string TransferNote { get; set; }

        public int AccruedCourseHours { get; set; }
        /// <summary>
        /// Retention and full amounts are doubles while the two payable splits are decimals; C# has
        /// no implicit conversion between the two types, so mixing them needs an explicit cast.
        /// </summary>
        public double CumulativeRetentionAmount { get; set; }
        public double RetentionAmount { get; set; }
        public double AmountPayableFull { get; set; }

        public decimal AmountPayableTsp { get; set; }
        public decimal AmountPayablePc { get; set; }

        /// <summary>
        /// Pass marks are nullable shorts; arithmetic on short promotes to int, so results must be
        /// cast back before they are stored here.
        /// </summary>
        public short? EvidencePassMarks { get; set; }
        public short? ObjectivePassMarks { get; set; }
        public short? DescriptivePassMarks { get; set; }
        public short? ProjectPassMarks { get; set; }
        public bool IsEvidenceMarks { get; set; }
        public bool IsObjectiveMarks { get; set; }
        public bool IsDescriptiveMarks { get; set; }
        public bool IsProjectMarks { get; set; }
        public bool IsMarksAllocation { get; set; }
        public decimal? ProjectMark { get; set; }
        public decimal? ProjectMidTerm { get; set; }
        public decimal? ProjectMarkRetake { get; set; }
        public decimal? ProjectMarkSpecial { get; set; }
        
    }
}
