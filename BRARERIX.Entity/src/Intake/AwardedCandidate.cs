/*
 * Links one interview result to one award slot, holding each id beside its reference, and owns a
 * collection of certificate bundles for that pairing.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class AwardedCandidate : BaseEntity<int>
    {
        public int InterviewCandidateResultId { get; set; }

        public virtual InterviewCandidateResult InterviewCandidateResult { get; set; }

        public int RoundAwardCandidateSlotId { get; set; }

        public virtual RoundAwardCandidateSlot RoundAwardCandidateSlot { get; set; }

        public virtual ICollection<SubmitCertificateBundle> SubmitCertificateBundles { get; set; }
    }
}
