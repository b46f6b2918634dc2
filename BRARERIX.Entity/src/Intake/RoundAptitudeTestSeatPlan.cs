/*
 * Places part of one aptitude test session into one exam room, with a count and a start index, and
 * lists the per-applicant seat records for that room.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class RoundAptitudeTestSeatPlan : BaseEntity<int>
    {
        public int ExamRoomSeatBhabanId { get; set; }
        public virtual ExamRoomSeatBhaban ExamRoomSeatBhaban { get; set; }
        public int TotalAssign { get; set; }
        public int StartIndex { get; set; }

        //Session Schedule
        public int RoundAptitudeTestShcheduleId { get; set; }
        public virtual RoundAptitudeTestShchedule RoundAptitudeTestShchedule { get; set; }

        public virtual ICollection<AptApplicantRoundExamRoomSeatPlan> AptApplicantRoundExamRoomSeatPlans { get; set; }
    }
}
