/*
 * One sitting of a CourseExamination for one Batch: dates, type, modules, publication, billing and
 * payment, with the trainees' ExaminationMarksEntries beneath it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class BatchExamination : BaseEntity<int>
    {
        public int CourseExaminationId { get; set; }
        public virtual CourseExamination CourseExamination { get; set; }

        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }

        /// <summary>
        /// Month and year are nullable here, unlike the required ones on CourseExamination.
        /// </summary>
        public int? ExamMonth { get; set; }
        public int? ExamYear { get; set; }
        /// <summary>
        /// A plain int. ExaminationMarksEntry.ExaminationTypeE lists numbered sittings from
        /// ORIGINAL 0 to MID_MONTHLY 4, but this property's type does not constrain it to them.
        /// </summary>
        public int ExamType { get; set; }
        public string ExamModule { get; set; }
        public string Modules { get; set; }
        /// <summary>
        /// ExamDate and EvidanceExamDate are both required and independent of each other.
        /// </summary>
        public DateTime ExamDate { get; set; }
        public DateTime EvidanceExamDate { get; set; }
        /// <summary>
        /// PublishedDate and ReassessmentDate are null until set.
        /// </summary>
        public DateTime? PublishedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime? ReassessmentDate { get; set; }

        public virtual ICollection<ExaminationMarksEntry> ExaminationMarksEntries { get; set; }

        /// <summary>
        /// Billing and payment are separate nullable date and amount pairs; nothing here compares
        /// the amounts.
        /// </summary>
        public DateTime? BillingDate { get; set; }
        public decimal? BillingAmount { get; set; }
        public DateTime? PaymentDate { get; set; }
        public decimal? PaymentAmount { get; set; }

        public string OnlineExamNo { get; set; }
    }
}
