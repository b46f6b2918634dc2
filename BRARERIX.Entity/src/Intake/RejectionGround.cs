/*
 * A named reason for rejecting a candidate, tied to one course and referenced by interview
 * results.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class RejectionGround : BaseEntity<int>
    {
        public string RejectionGroundName { get; set; }

        public int CourseId { get; set; }
        public virtual ICollection<InterviewCandidateResult> InterviewCandidateResults { get; set; }
    }
}
