/*
 * Tracks one user's read and deleted state for a FeedbackTrainee item. Each boolean has its own
 * nullable date, and nothing here keeps the flag and the date in step.
 */
using System;

namespace BRARERIX.Entity.Transaction.Feedback
{
    public class FeedbackMark : BaseEntity<int>
    {
        public int FeedbackTraineeId { get; set; }
        public FeedbackTrainee FeedbackTrainee { get; set; }
        public Guid UserId { get; set; }
        public DateTime? ReadDate { get; set; }
        public bool IsRead { get; set; }
        public DateTime? DeletedDate { get; set; }
        public bool IsDeleted { get; set; }
    }
}
