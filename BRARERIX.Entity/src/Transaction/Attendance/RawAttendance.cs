using System;
using System.ComponentModel.DataAnnotations;
using BRARERIX.Entity.Schedule;
namespace BRARERIX.Entity.Transaction.Attendance
{
    /// <summary>
    /// These are unprocessed reader punches; Fatched marks the ones already read.
    /// </summary>
    public class RawAttendance : BaseEntity<int>
    {
        public string ReaderId { get; set; }
        public int TraineeId { get; set; }
        public DateTime AttendanceDate { get; set; }
        public bool Fatched { get; set; }
        /// <summary>
        /// DateOnly is a nullable copy kept beside the full AttendanceDate timestamp.
        /// </summary>
        public DateTime? DateOnly { get; set; }
        /// <summary>
        /// A faculty's punch also names its batch, its class and the faculty (trainee id, number
        /// and name). InTime is the punch-in time; OutTime and GraceInTime are "HH:mm" times.
        /// </summary>
        public int BatchId { get; set; }
        public long classScheduleId { get; set; }
        public virtual ClassSchedule ClassSchedule { get; set; }
        public int FacultyId { get; set; }
        public string TraineeNo { get; set; }
        public string Name { get; set; }
        public DateTime? InTime { get; set; }
        public string OutTime { get; set; }
        public string GraceInTime { get; set; }
    }
}
