/*
 * Gathers, for one trainee in one examination marks entry, the marks for each assessment part
 * across the regular, retake, special, spot and mid-term sittings. It also holds attendance
 * totals, withdrawal and transfer details, the examination date, and the pass marks and flags
 * saying which parts count. It is a plain class with no key and no navigations.
 */
using System;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class TraineeExaminationAttendance
    {
        public int TraineeId { get; set; }
        public string TraineeNo { get; set; }
        public string TraineeName { get; set; }
        public int ExaminationMarksEntryId { get; set; }

        /// <summary>
        /// Every mark here is a non-nullable decimal, so an unset mark reads as 0, unlike the
        /// nullable retake and special marks in InvoiceStatusDetail.
        /// </summary>
        public decimal EaMarks { get; set; }
        public decimal ObjectiveMarks { get; set; }
        public decimal DescriptiveMarks { get; set; }
        public decimal ProjectMarks { get; set; }
        public decimal EaMarksRetake { get; set; }
        public decimal ObjectiveMarksRetake { get; set; }
        public decimal DescriptiveMarksRetake { get; set; }
        public decimal ProjectMarksRetake { get; set; }
        public decimal SpotMarks { get; set; }
        public decimal MidtermEaMarks { get; set; }
        public decimal MidtermObjectiveMarks { get; set; }
        public decimal MidtermDescriptiveMarks { get; set; }
        public decimal MidtermProjectMarks { get; set; }

        public int ResultStatus { get; set; }

        #region Attendance Part

        public int TotalPresent { get; set; }
        public int TotalAbsent { get; set; }
        public int TotalAllowedAbsent { get; set; }
        public int TotalLeave { get; set; }

        public DateTime? ExamDateRetake { get; set; }
        public DateTime? ExamDateAbsent { get; set; }
        public DateTime? ExamDateSpecial { get; set; }

        #endregion Attendance Part

        #region Withdrawl

        public DateTime? WithdrawlDate { get; set; }
        /// <summary>
        /// WithdrawlCause is a plain int that defaults to 0 when unset.
        /// </summary>
        public int WithdrawlCause { get; set; }

        #endregion Withdrawl

        #region Transfer

        public string TransferToBatchNo { get; set; }
        public string TransferFromBatchNo { get; set; }
        public DateTime? TransferDate { get; set; }

        #endregion Transfer

        #region Special Exam

        public decimal EaMarksSpecial { get; set; }
        public decimal ObjectiveMarksSpecial { get; set; }
        public decimal DescriptiveMarksSpecial { get; set; }
        public decimal ProjectMarksSpecial { get; set; }

        #endregion Special Exam

        /// <summary>
        /// ExaminationDate is non-nullable, while ExaminationYear and ExaminationMonth are separate
        /// ints that nothing here derives from it.
        /// </summary>
        public DateTime ExaminationDate { get; set; }
        public int ExaminationYear { get; set; }
        public int ExaminationMonth { get; set; }

        public short? EvidencePassMarks { get; set; }
        public short? ObjectivePassMarks { get; set; }
        public short? DescriptivePassMarks { get; set; }
        public short? ProjectPassMarks { get; set; }

        public bool IsEvidenceMarks { get; set; }
        public bool IsObjectiveMarks { get; set; }
        public bool IsDescriptiveMarks { get; set; }
        public bool IsProjectMarks { get; set; }

        public bool IsMarksAllocation {get;set;}

    }
}
