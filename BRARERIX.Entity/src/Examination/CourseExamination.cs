/*
 * Examination defined for a RoundCourse, shared by its batches through BatchExaminations and split
 * into subjects through CourseExaminationSubjects. Marks come in four components: Evidence,
 * Objective, Descriptive and Project. Each component has nullable pass and total marks, an IsX
 * switch and an IsXMidTerm switch. Formula and FormulaGenerated are stored as plain text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class CourseExamination : BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }

        /// <summary>
        /// ExamShortNo is an int and ExamNo a string, stored separately; neither is built from the
        /// other here.
        /// </summary>
        public int ExamShortNo { get; set; }
        public string ExamNo { get; set; }
        public int ExamMonth { get; set; }
        public int ExamYear { get; set; }
        public DateTime? ScheduleDate { get; set; }
        public string ExamTitle { get; set; }

        public string PassMarkNote { get; set; }

        /// <summary>
        /// Int16, so marks go up to 32767; null means no value is set for that component.
        /// </summary>
        public Int16? EvidencePassMarks { get; set; }
        public Int16? EvidenceTotalMarks { get; set; }

        public Int16? ObjectivePassMarks { get; set; }
        public Int16? ObjectiveTotalMarks { get; set; }

        public Int16? DescriptivePassMarks { get; set; }
        public Int16? DescriptiveTotalMarks { get; set; }

        public Int16? ProjectPassMarks { get; set; }
        public Int16? ProjectTotalMarks { get; set; }

        public bool IsEvidenceMarks { get; set; }
        public bool IsObjectiveMarks { get; set; }
        public bool IsDescriptiveMarks { get; set; }
        public bool IsProjectMarks { get; set; }

        /// <summary>
        /// A separate switch, not computed from the four IsX flags.
        /// </summary>
        public bool IsMarksAllocation { get; set; }

        public bool IsEvidenceMidTermMarks { get; set; }
        public bool IsObjectiveMidTermMarks { get; set; }
        public bool IsDescriptiveMidTermMarks { get; set; }
        public bool IsProjectMidTermMarks { get; set; }

        public virtual ICollection<BatchExamination> BatchExaminations { get; set; }
        public virtual ICollection<CourseExaminationSubject> CourseExaminationSubjects { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// Formula text is not parsed or checked in this class.
        /// </summary>
        public string Formula {get; set;}
        public string FormulaGenerated { get; set; }

        /// <summary>
        /// IsMidTerm sits with MidMonthPercentage, a nullable int with no 0 to 100 range check
        /// here.
        /// </summary>
        public bool IsMidTerm { get; set; }
        public int? MidMonthPercentage { get; set; }
    }
}
