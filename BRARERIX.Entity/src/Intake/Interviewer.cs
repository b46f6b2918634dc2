/*
 * Names an interviewer and collects every interview result that interviewer recorded.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class Interviewer : BaseEntity<int>
    {
        public string InterviewerName { get; set; }

        public virtual ICollection<InterviewCandidateResult> InterviewCandidateResults { get; set; }
    }
}
