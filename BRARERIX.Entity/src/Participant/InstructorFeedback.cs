/*
 * Holds feedback posted for a faculty member on a batch over a FromDate-to-Todate span, with
 * several comment fields, a quiz count and the posting user Guid.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class InstructorFeedback : BaseEntity<int>
    {
        public int FacultyId { get; set; }
        public virtual Trainee Faculty { get; set; }
        
        public int BatchId { get; set; }
        public virtual BRARERIX.Entity.RoundReference.Batch Batch { get; set; }
        /// <summary>
        /// ModuleId is a string here, while BatchFaculty keeps ModuleId as an int, so matching the
        /// two needs a conversion.
        /// </summary>
        public string ModuleId { get; set; }
        public string FeedBackDetails { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime Todate { get; set; }
        public DateTime PostingDate { get; set; }
        public string DagComment { get; set; }
        public string LessonUnderstandingComment { get; set; }
        public int QuizCount { get; set; }
        public string GetManagementSupportComment { get; set; }
        public string ManagementSatisfactoryComment { get; set; }
        public Guid UserId { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
