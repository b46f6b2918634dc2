/*
 * Holds the invoice-wide header figures and texts for one invoice status: batch and course, hours,
 * progress and rate, provider contact details, examination details, and the flags for mark
 * allocation and mid-term use. Strings such as AmountInWords and AttendanceData are stored as
 * given, and nothing here derives them from the numeric fields.
 */
using System;

namespace BRARERIX.Entity.Transaction.Invoice
{
    public class InvoiceStatusExtend : BaseEntity<int>
    {
        public virtual InvoiceStatus  InvoiceStatus { get; set; }

        public string BatchNo { get; set; }
        public int InvoiceNo { get; set; }
        public string InvoiceTo { get; set; }
        public string CourseName { get; set; }
        public int TotalCourseHours { get; set; }
        public decimal CourseProgress { get; set; }
        public int TraineeAssigned { get; set; }
        public decimal RatePerHours { get; set; }
        /// <summary>
        /// ConsultingFee is a double while RatePerHours and CourseProgress are decimals, so
        /// combining them needs an explicit cast.
        /// </summary>
        public double ConsultingFee { get; set; }
        public string AmountInWords { get; set; }
        public int TotalClassCount { get; set; }

        public int ExamNo { get; set; }
        public DateTime? ExamDate { get; set; }
        public int ExamMonth { get; set; }
        public int ExamYear { get; set; }

        public string TspName { get; set; }
        public string TspShortName { get; set; }
        public string TspAddress { get; set; }

        public string BuninessDesignation { get; set; }
        public string BusinessContact { get; set; }
        public string BusinessEmail { get; set; }
        public string TechnicalContact { get; set; }
        public string TechnicalEmail { get; set; }
        public string TspPhone { get; set; }
        public string AttendanceData { get; set; }
        public string PassMarkNote { get; set; }

        public int? CourseExaminationId { get; set; }
        public DateTime? MidMonthlyExamDate { get; set; }

        public bool IsMarksAllocation { get; set; }
        public bool IsEvidenceMarks { get; set; }
        public bool IsObjectiveMarks { get; set; }
        public bool IsDescriptiveMarks { get; set; }
        public bool IsProjectMarks { get; set; }

        public bool IsMidTerm { get; set; }
        public int? MidMonthPercentage { get; set; }
        /// <summary>
        /// MinMidPassMark is a public field rather than a property, and it is set to 20 on each new
        /// instance; tools that read only properties will not see it.
        /// </summary>
        public int? MinMidPassMark = 20;
        
    }
}
