/*
 * Stores feedback submitted for a trainee's batch enrolment, with a subject, a note and a status.
 * ActionNote, ActionDate and ActionByUserId hold the later action; the date and the user can be
 * null when no action is recorded.
 */
using System;

namespace BRARERIX.Entity.Transaction.Feedback
{
    public class FeedbackTrainee : BaseEntity<int>
    {
        public int TraineeBatchId { get; set; }
        public virtual Participant.TraineeBatch TraineeBatch { get; set; }
        public string Subject { get; set; }
        public string Note { get; set; }
        public DateTime CreateDate { get; set; }
        public int FeedbackStatusId { get; set; }
        public FeedbackStatus FeedbackStatus { get; set; }
        public string ActionNote { get; set; }
        public DateTime? ActionDate { get; set; }
        public Guid? ActionByUserId { get; set; }
    }
}
