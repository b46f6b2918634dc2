/*
 * Describes one interview sitting for a round: board, slot, date, gender, course, city, and a
 * count and start index. It is governed by one criteria set and lists the candidates assigned to
 * it.
 */
using System;
using System.Collections.Generic;
namespace BRARERIX.Entity.Intake
{
    public class RoundIntakeInterviewSchedule : BaseEntity<int>
    {
        public int InterviewBoardId { get; set; }
        public int InterviewSlotId { get; set; }
        public DateTime InterviewDate { get; set; }
        public int GenderId { get; set; }
        public int CourseId { get; set; }
        public int PreferedCity { get; set; }
        public int TotalAssign { get; set; }
        public int StartIndex { get; set; }
        public int RoundId { get; set; }

        /// <summary>
        /// Not nullable, so each schedule carries a criteria set id.
        /// </summary>
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }

        public virtual ICollection<IntakeInterivewCandidate> IntakeInterivewCandidates { get; set; }
    }
}
