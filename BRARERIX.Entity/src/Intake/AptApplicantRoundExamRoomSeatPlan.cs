/*
 * Links one candidate application to one aptitude test seat plan entry, holding the id of each
 * next to a reference to that object.
 */
namespace BRARERIX.Entity.Intake
{
    public class AptApplicantRoundExamRoomSeatPlan : BaseEntity<int>
    {
        public int CandidateInformationId { get; set; }

        public virtual BRARERIX.Entity.OnlineApplication.CandidateInformation CandidateInformation { get; set; }

        public int RoundAptitudeTestSeatPlanId { get; set; }

        public virtual BRARERIX.Entity.Intake.RoundAptitudeTestSeatPlan RoundAptitudeTestSeatPlan { get; set; }

    }
}
