/*
 * Holds a batch's start and end times for one class date, with an approval flag and an optional
 * approval date.
 */
using System;
using BRARERIX.Entity.RoundReference;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Transaction.Attendance
{
    public class ClassTimeAssign : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public DateTime ClassDate { get; set; }
        /// <summary>
        /// Start and end times are strings, so any ordering or duration check must parse them
        /// first.
        /// </summary>
        public string ClassStartTime { get; set; }
        public string ClassEndTime { get; set; }
        public DateTime? ApprovedDate { get; set; }
        public bool Approved { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
