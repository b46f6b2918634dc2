/*
 * Assigns a faculty member, stored as a Trainee, to teach one module of one batch. It tracks
 * recommendation and CV approval, the class start date and an optional shift, and holds the
 * attendance and monitoring rows for that assignment.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Monitoring;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction.Attendance;

namespace BRARERIX.Entity.RoundReference
{
    public class BatchFaculty : BaseEntity<int>
    {
        public virtual Module Module { get; set; }
        public int ModuleId { get; set; }
        public virtual Batch Batch { get; set; }
        public int BatchId { get; set; }
        public virtual Trainee Faculty { get; set; }
        public int FacultyId { get; set; }
        /// <summary>
        /// Recommendation and CvApproved are nullable bools, so null stays distinct from false.
        /// Each has its own by-whom string and date, and nothing here keeps them in step.
        /// </summary>
        public bool? Recommendation { get; set; }
        public string RecommendedBy { get; set; }
        public DateTime? RecommendedDate { get; set; }
        public bool? CvApproved { get; set; }
        public string CvApprovedBy { get; set; }
        public DateTime? CvApprovedDate { get; set; }
        public string CvRejectReason { get; set; }
        public DateTime? ClassStartDate { get; set; }
        public string FacultyCv { get; set; }
        /// <summary>
        /// Null means no shift is set, and the faculty's attendance status is left uncalculated.
        /// </summary>
        public int? BatchFacultyShiftId { get; set; }
        public virtual BatchFacultyShift BatchFacultyShift { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public virtual ICollection<FacultyAttendance> FacultyAttendances { get; set; }
        public virtual ICollection<TspMonitoring> TspMonitorings { get; set; }
        public virtual ICollection<TspMonitoringInfrastructure> TspMonitoringInfrastructures { get; set; }
    }
}
