/*
 * Logs one replacement or interchange on a trainee assignment: the candidate involved, the
 * assignment affected, course type, kind code, date, acting user and the previous batch id.
 */
using System;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Entity.Intake
{
    public class ReplaceOrInterchange : BaseEntity<int>
    {
        public int ReplaceTraineeId { get; set; }
        public virtual CandidateInformation CandidateInformation { get; set; }

        public int TraineeAssignId { get; set; }
        public int CourseType { get; set; }
        public virtual TraineeAssign TraineeAssign { get; set; }

        public int ReplaceType { get; set; }
        public DateTime ReplaceDate { get; set; }

        public Guid UserId { get; set; }
        public string PreviousBathcId { get; set; }
    }
}
