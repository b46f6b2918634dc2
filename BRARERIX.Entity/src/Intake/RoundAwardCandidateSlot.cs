/*
 * Groups candidates awarded under one award schedule for a round, course and training city, with a
 * main-or-waiting code, a start index and a total.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class RoundAwardCandidateSlot : BaseEntity<int> 
    {
        public int RoundAwardScheduleId { get; set; }

        public virtual RoundAwardSchedule RoundAwardSchedule { get; set; }
        public int SelectedMainOrWaiting { get; set; }

        public int RoundId { get; set; }
        public int CourseId { get; set; }
        public int PreferedTrainingCityId { get; set; }

        public int StartIndex { get; set; }
        public int Total { get; set; }

        public virtual ICollection<AwardedCandidate> AwardedCandidates { get; set; }
    }
}
