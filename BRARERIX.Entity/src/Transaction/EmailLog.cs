/*
 * Records one email with its addresses, subject, body and send outcome. SentDate and ViewedDate
 * are nullable, so an unsent or unread mail carries no date, and SentNotSuccess with ErrorLog
 * describe a failed send.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
using System;
namespace BRARERIX.Entity.Transaction
{
    public class EmailLog : BaseEntity<int>
    {
        public int EntityTypeId { get; set; }
        public string Subject { get; set; }
        public string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string CcAddress { get; set; }
        public string MailBody { get; set; }
        /// <summary>
        /// Nullable, so a logged mail need not belong to any user.
        /// </summary>
        public Guid? UserId { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime? SentDate { get; set; }
        public bool SentNotSuccess { get; set; }
        public string ErrorLog { get; set; }
        public bool Viewed { get; set; }
        public DateTime? ViewedDate { get; set; }

    }
}
