/*
 * Records one id marked as invalid for the intake exam of a given round.
 */
namespace BRARERIX.Entity.Intake
{
    public class IntakeExamInvalidId : BaseEntity<int>
    {
        public int InvalidId { get; set; }
        public int RoundId { get; set; }
    }
}
