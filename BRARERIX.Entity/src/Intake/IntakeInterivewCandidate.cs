/*
 * Joins an applicant's aptitude test result to the interview schedule it is assigned to, and
 * collects the results interviewers record for that pairing.
 */
using System.Collections.Generic;
namespace BRARERIX.Entity.Intake
{
    public class IntakeInterivewCandidate : BaseEntity<int>
    {
        public int RoundAptitudeTestResultId { get; set; }
        public virtual RoundAptitudeTestResult RoundAptitudeTestResult { get; set; }
        public int RoundIntakeInterviewScheduleId { get; set; }
        public virtual RoundIntakeInterviewSchedule RoundIntakeInterviewSchedule { get; set; }
        public virtual ICollection<InterviewCandidateResult> InterviewCandidateResults { get; set; }
    }
}
