/*
 * Stores one applicant's English and math marks for a round's aptitude test, and lists the
 * interview candidate records built on it.
 */
using System.Collections.Generic;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Entity.Intake
{
    public class RoundAptitudeTestResult : BaseEntity<int>
    {
        public int ApplicantId { get; set; }
        public virtual CandidateInformation CandidateInformation { get; set; }
        public double EnglishMarks { get; set; }
        public double MathMarks { get; set; }
        public int RoundId { get; set; }

        public ICollection<IntakeInterivewCandidate> IntakeInterivewCandidates { get; set; }
    }

}
