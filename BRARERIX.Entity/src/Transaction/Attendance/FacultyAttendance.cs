using System;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Transaction.Attendance
{
    /// <summary>
    /// Rows point to the BatchFaculty assignment rather than to the faculty member, so the same
    /// person in two batches gets separate records.
    /// </summary>
    public class FacultyAttendance : BaseEntity<int>
    {
        public int BatchFacultyId { get; set; }
        public virtual BatchFaculty BatchFaculty { get; set; }
        public long ClassScheduleId { get; set; }
        public virtual ClassSchedule ClassSchedule { get; set; }
        public DateTime? AttendenceEntryTime { get; set; }
        public DateTime? AttendaceOutTime { get; set; }
        public int AttendanceStatus { get; set; }
        /// <summary>
        /// Status worked out from the faculty's shift and grace time (an AttendanceStatus value);
        /// Shift is the name of that shift, empty when the faculty has none.
        /// </summary>
        public int Status { get; set; }
        public string Shift { get; set; }
        public string Remark { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
