/*
 * Identifies a past trainee by trainee id, SSC and HSC roll numbers and round, all held as
 * strings.
 */
namespace BRARERIX.Entity.Intake
{
    public class PreviousTrainee : BaseEntity<int>
    {
        public string TraineeId { get; set; }
        public string SscRoll { get; set; }

        public string HscRoll { get; set; }

        public string Round { get; set; }
    }
}
