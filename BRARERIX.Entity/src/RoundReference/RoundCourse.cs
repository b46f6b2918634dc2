/*
 * Offers one Course within one Round, with hours, rates and its own copy of the title, vendor and
 * certificate text. It holds the batches, schedules, examinations, modules and content lines for
 * that offering. It also sets pass and total marks for each exam component, placement closing,
 * entry criteria and the CV template used.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Schedule;

namespace BRARERIX.Entity.RoundReference
{
    public class RoundCourse : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public virtual Round Round { get; set; }
        public int CourseId { get; set; }
        /// <summary>
        /// TotalHours, HourlyRate and OnlineHourlyRate are decimal, so hours and rates keep exact
        /// base-ten values.
        /// </summary>
        public decimal TotalHours { get; set; }
        public decimal HourlyRate { get; set; }

        public virtual Course Course { get; set; }

        public virtual ICollection<Batch> Batches { get; set; }
        public virtual ICollection<CourseSchedule> CourseSchedules { get; set; }
        public virtual ICollection<BRARERIX.Entity.Examination.CourseExamination> CourseExaminations { get; set; }
        
        public virtual ICollection<RoundCourseModule> RoundCourseModules { get; set; }

        public virtual ICollection<NonCourseSchedule> NonClassSchedules { get; set; }

        public virtual ICollection<ComputerFundamentalsCourseDetail> ComputerFundamentalsCourseDetails { get; set; }

        public virtual ICollection<RoundCourseExaminationSubject> RoundCourseExaminationSubjects { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// CourseTitle, VendorCertificate, VendorName and CertificateFooter also exist on Course.
        /// These are separate properties, so a change on one does not reach the other.
        /// </summary>
        public string CourseTitle { get; set; }
        public string VendorCertificate { get; set; }
        public string VendorName { get; set; }
        public string CertificateFooter { get; set; }
        //total number of vendor exams
        public int TotalVendorExam { get; set; }
        public string CourseDetail { get; set; }
        public string PassMarkNote { get; set; }
        /// <summary>
        /// Each exam component has a pass mark, a total and an Is...Marks flag. The marks are
        /// nullable shorts that can hold up to 32767, and they are independent of the flag; for
        /// example, IsObjectiveMarks can be true while ObjectivePassMarks is null.
        /// </summary>
        public short? EvidencePassMarks { get; set; }
        public short? EvidenceTotalMarks { get; set; }


        public short? ObjectivePassMarks { get; set; }
        public short? ObjectiveTotalMarks { get; set; }

        public short? DescriptivePassMarks { get; set; }
        public short? DescriptiveTotalMarks { get; set; }
        public short? ProjectPassMarks { get; set; }
        public short? ProjectTotalMarks { get; set; }
        public bool IsEvidenceMarks { get; set; }
        public bool IsObjectiveMarks { get; set; }
        public bool IsDescriptiveMarks { get; set; }
        public bool IsProjectMarks { get; set; }

        //Career Hub
        public bool PlacementClosed { get; set; }
        public DateTime? PlacementClosedDate { get; set; }
        public int? AgeLimit { get; set; }
        public double? MinimumGpa { get; set; }
        public int? MinimumDivision { get; set; }

        public string InvoiceRaiseParameter { get; set; }
        public string WithdrawlCausNotApplicable { get; set; }

        //CV Template
        public int TraineeCvTemplateId { get; set; }
        public virtual TraineeCvTemplate TraineeCvTemplate { get; set; }
         
        // For Online Course
        public decimal OnlineHourlyRate { get; set; } 
    }
}
