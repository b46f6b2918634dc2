/*
 * Holds one trainee's presence in an online class: an email, required in and out times with a
 * decimal Duration, and optional session times with a decimal SessionCount.
 */
using System;
using BRARERIX.Entity.Participant;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.Transaction.Attendance.Online
{
    public class OnlineTraineeAttendance : BaseEntity<long>
    {
        public int OnlineAttendanceId { get; set; }
        public virtual OnlineAttendance OnlineAttendance { get; set; }
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public string Email { get; set; }
        public DateTime InTime { get; set; }
        public DateTime OutTime { get; set; }
        /// <summary>
        /// Duration is stored rather than computed from InTime and OutTime, so changing either time
        /// leaves it as it was.
        /// </summary>
        public decimal Duration { get; set; }

        public DateTime? SessionIn { get; set; }
        public DateTime? SessionOut { get; set; }
        public decimal SessionCount { get; set; }
    }
}
