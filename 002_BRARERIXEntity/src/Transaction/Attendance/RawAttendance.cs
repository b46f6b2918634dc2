using System;
using System.ComponentModel.DataAnnotations;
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
    }
}
