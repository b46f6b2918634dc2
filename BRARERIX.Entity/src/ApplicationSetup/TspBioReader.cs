
namespace BRARERIX.Entity.ApplicationSetup
{
    public class TspBioReader : BaseEntity<int>
    {
        public string ReaderId { get; set; }

        /// <summary>
        /// Id of the TrainingServiceProvider the reader stands at.
        /// </summary>
        public int TspId { get; set; }
    }
}
