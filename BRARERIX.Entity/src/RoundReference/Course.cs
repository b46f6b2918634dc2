/*
 * Defines a catalog course with its names, type, session hours, vendor certificate and site text.
 * It also holds its offerings in rounds through RoundCourse, its job posts and consultants, and a
 * separate set of online-course fields.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Common;

namespace BRARERIX.Entity.RoundReference
{
    public class Course : BaseEntity<int>
    {
        /// <summary>
        /// CourseId is a string code held on the course itself; it is not the int that
        /// RoundCourse.CourseId holds to reference a Course.
        /// </summary>
        public string CourseId { get; set; }
        public string CourseName { get; set; }
        public int CourseType { get; set; }
        public decimal ContactSessionHours { get; set; }
        public decimal HandSessionHours { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public virtual ICollection<RoundCourse> RoundCourses { get; set; }
        public virtual ICollection<BRARERIX.Entity.Transaction.JobPost> JobPosts { get; set; } 
        public string CourseTitle { get; set; }
        public string VendorCertificate { get; set; }
        public string VendorName { get; set; }
        public string CertificateFooter { get; set; }
        public string SearchKeyWord { get; set;}
        public string SiteFrontPageCourseDetail { get; set; }
        public string SiteCourseDetail { get; set; }
        public string CoverLatterCourseDetail { get; set; }
        public virtual ICollection<CourseConsultant> CourseConsultants { get; set; }

        // For Online Course
        public int CourseTypeOnline { get; set; }
        public string CourseTitleOnline { get; set; }
        public string CourseDetailOnline { get; set; }
        public bool IsOnlineApplication { get; set; }
        public bool IsCareerHub { get; set; }
        public string PhotoUrls { get; set; }
        public string BackgroundOnline { get; set; }
        /// <summary>
        /// SortingNo is a plain int that defaults to 0, and nothing here keeps it unique.
        /// </summary>
        public int SortingNo { get; set; }
    }
}
