/*
 * Records one online class of a batch on a date, with its meeting id, URL and platform name, and
 * the per-trainee join records gathered under it. UserId is an optional Guid, and Deleted and
 * DeleteDate are set independently.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Transaction.Attendance.Online
{
    public class OnlineAttendance : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public DateTime ClassDate { get; set; }
        public string MeetingId { get; set; }
        public string MeetingUrl { get; set; }
        public string Platform { get; set; }

        public virtual ICollection<OnlineTraineeAttendance> OnlineTraineeAttendances { get; set; }

        public Guid? UserId { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
