/*
 * Records one trainee's attendance at one held class: entry and exit times, a status code,
 * lateness and minutes. It is keyed by the trainee's batch membership and by the class schedule,
 * whose long key sets the type of ClassScheduleId.
 */
using System;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Schedule;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.Transaction.Attendance
{
    public class DailyAttendance : BaseEntity<long>
    {
        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }
        public long ClassScheduleId { get; set; }
        public virtual ClassSchedule ClassSchedule { get; set; }
        public string BatchNo { get; set; }
        /// <summary>
        /// ClassDate and ClassSessionNo are excluded from the database mapping, so rows loaded from
        /// storage carry DateTime.MinValue and 0 until code fills them in.
        /// </summary>
        [NotMapped]
        public DateTime ClassDate { get; set; }
        public DateTime? AttendenceEntryTime { get; set; }
        public DateTime? AttendaceOutTime { get; set; }
        public int AttendanceStatus { get; set; }
        public string Remark { get; set; }
        public int? Late { get; set; }
        public int? TotalMinute { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }

        [NotMapped]
        public int ClassSessionNo { get; set; }
    }
}
