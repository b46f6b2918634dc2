/*
 * An approval request raised for a trainee's batch enrolment. It holds an application date,
 * message, subject, activity code, message status and creator, the action taken with its user and
 * date, and its LeaveApprovalDetail rows.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BRARERIX.Entity.Enumeration;

namespace BRARERIX.Entity.Transaction.StatusActivity
{
    public class StatusApprovel : BaseEntity<int>
    {
        public int TraineeBatchId { get; set; }
        public virtual Participant.TraineeBatch TraineeBatch { get; set; }
        public DateTime ApplicationDate { get; set; }
        public string Message { get; set; }
        public int Activity { get; set; }
        /// <summary>
        /// Casts Activity on every read with no check, so a number that matches no
        /// StatusActivityEnum member comes back as that raw value. The property has no setter, so
        /// change Activity to change it.
        /// </summary>
        public StatusActivityEnum ActivityStatus => (StatusActivityEnum)Activity;
        public int MessageStatus { get; set; }
        public DateTime DateCreated { get; set; }
        public System.Guid CreatedBy { get; set; }
        /// <summary>
        /// ActionedBy and ActionedDate are nullable, unlike the required CreatedBy and DateCreated.
        /// </summary>
        public Nullable<System.Guid> ActionedBy { get; set; }
        public Nullable<System.DateTime> ActionedDate { get; set; }
        public string ActionedDetail { get; set; }
        public virtual ICollection<LeaveApprovalDetail> LeaveApprovalDetails { get; set; }
        public string Subject { get; set; }
    }
}
