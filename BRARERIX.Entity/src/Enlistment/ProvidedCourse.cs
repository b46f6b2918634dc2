/*
 * A course that an enlistment applicant reports having run, owned by one TspEnlistmentApplication
 * through TspEnlistmentApplicationId. Two past runs are stored as fixed column sets with suffixes
 * 1 and 2 rather than as a child collection. A third run would therefore have no place without new
 * columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Enlistment
{
    public class ProvidedCourse : BaseEntity<int>
    {
        public int TspEnlistmentApplicationId { get; set; }
        public virtual TspEnlistmentApplication TspEnlistmentApplication { get; set; }

        public string Title { get; set; }
        public string MainTechnologyTaught { get; set; }
        public string IdbMatchingCourse { get; set; }
        /// <summary>
        /// Decimal, so a fractional duration such as 1.5 can be stored; no unit is fixed here.
        /// </summary>
        public decimal DurationOfTheCourse { get; set; }
        public int NumberOfClassPerWeek { get; set; }

        /// <summary>
        /// Start and end dates are nullable, so a run can be left empty while its counts stay at 0.
        /// </summary>
        public DateTime? CourseStartDate1 { get; set; }
        public DateTime? CourseEndDate1 { get; set; }
        public string InstructorName1 { get; set; }
        public string InstructorVendorCertification1 { get; set; }
        /// <summary>
        /// Participated and completed counts are independent ints; nothing here requires completed
        /// to be at most participated.
        /// </summary>
        public int NumberOfTraineesParticipated1 { get; set; }
        public int NumberOfTraineeCompleted1 { get; set; }

        public DateTime? CourseStartDate2 { get; set; }
        public DateTime? CourseEndDate2 { get; set; }
        public string InstructorName2 { get; set; }
        public string InstructorVendorCertification2 { get; set; }
        public int NumberOfTraineesParticipated2 { get; set; }
        public int NumberOfTraineeCompleted2 { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
