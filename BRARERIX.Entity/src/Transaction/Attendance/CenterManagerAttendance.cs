/*
 * A plain class, not derived from BaseEntity, that holds a manager's entry and exit times, a
 * status code, a remark, and the worked time as two separate ints for hours and minutes.
 */
using System;
using BRARERIX.Entity.Participant;
namespace BRARERIX.Entity.Transaction.Attendance
{
    public class CenterManagerAttendance
    {
        public int CenterManagerId { get; set; }
        public virtual TspManager TspManager { get; set; }
        public DateTime?  AttendenceEntryTime { get; set; }
        public DateTime? AttendaceOutTime { get; set; }
        public int AttendanceStatus { get; set; }
        public string Remark { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public int TotalHour { get; set; }
        public int TotalMinute { get; set; }
    }
}
