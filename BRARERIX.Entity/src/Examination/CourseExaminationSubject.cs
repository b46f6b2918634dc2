/*
 * Three entities link examination subjects. CourseExaminationSubject attaches an
 * ExaminationSubject to a CourseExamination, RoundCourseExaminationSubject attaches one to a
 * RoundCourse with a cut-off mark, and ExaminationSubject holds both collections. Each link
 * carries a byte SortNo.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Examination
{
    public class CourseExaminationSubject : BaseEntity<int>
    {
        public int CourseExaminationId { get; set; }
        public virtual CourseExamination CourseExamination { get; set; }

        /// <summary>
        /// A byte, so positions run from 0 to 255.
        /// </summary>
        public byte SortNo { get; set; }

        public int ExamSubjectId { get; set; }
        public virtual ExaminationSubject ExaminationSubject { get; set; }
    }

    /// <summary>
    /// Name and Title are separate strings; neither is derived from the other.
    /// </summary>
    public class ExaminationSubject : BaseEntity<int>
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public virtual ICollection<RoundCourseExaminationSubject> RoundCourseExaminationSubjects { get; set; }
        public virtual ICollection<CourseExaminationSubject> CourseExaminationSubjects { get; set; }
    }

    public class RoundCourseExaminationSubject : BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }

        public byte SortNo { get; set; }

        public int ExamSubjectId { get; set; }
        public virtual ExaminationSubject ExaminationSubject { get; set; }

        /// <summary>
        /// A decimal cut-off, so a value such as 40.5 is allowed; it is not compared with any marks
        /// here.
        /// </summary>
        public decimal CutOffMark { get; set; }
    }
}
