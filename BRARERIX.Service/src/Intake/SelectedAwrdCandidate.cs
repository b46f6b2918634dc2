/*
 * Carries an interview-candidate-result id plus an applicant's id and name; it has no behavior.
 */
namespace BRARERIX.Service.Intake
{
    public class SelectedAwrdCandidate
    {
        public int InterviewCandidateResultId { get; set; }

        public int ApplicantId { get; set; }

        public string ApplicantName { get; set; }
    }
}
