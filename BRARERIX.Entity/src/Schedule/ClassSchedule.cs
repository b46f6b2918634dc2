/*
 * Represents one held class of a batch, tied to the course schedule entry it covers, with trainee
 * and faculty attendance recorded against it. Its key is a long, so the ClassScheduleId foreign
 * keys in DailyAttendance and FacultyAttendance are longs too.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Entity.Schedule
{
    public class ClassSchedule : BaseEntity<long>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }

        public int CourseScheduleId { get; set; }
        public virtual CourseSchedule CourseSchedule { get; set; }

         

        /// <summary>
        /// AcutalDateByTsp and ActualDate are two independent nullable dates; either can be set
        /// without the other.
        /// </summary>
        public DateTime? AcutalDateByTsp { get; set; }
        public DateTime? ActualDate { get; set; }

        public int? AttendanceBatchSetupId { get; set; }
        public virtual AttendanceBatchSetup AttendanceBatchSetup { get; set; }

        public virtual ICollection<DailyAttendance> DailyAttendances { get; set; }
        public virtual ICollection<FacultyAttendance> FacultyAttendances { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public bool TopicCompleted { get; set; }
        public int ActualClassNo { get; set; }
        public int? Day { get; set; }
        public decimal? HourlyRate { get; set; }
    }
}
