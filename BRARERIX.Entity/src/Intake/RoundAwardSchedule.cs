/*
 * Sets a date and time text for awarding in a round, with an IDB register number and an optional
 * approximate class date, and holds the candidate slots it covers.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class RoundAwardSchedule : BaseEntity<int>
    {
        public string ScheduleTime { get; set; }
        public DateTime ScheduleDate { get; set; }
        public int RoundId { get; set; }

        //IDB REGISTER FOR PILOTING
        public int IdbRegisterNumber { get; set; }

        //Class Start Based on IDB Registration
        public DateTime? ApproxClassDate { get; set; }

        public virtual ICollection<RoundAwardCandidateSlot> RoundAwardCandidateSlots { get; set; }
    }
}
