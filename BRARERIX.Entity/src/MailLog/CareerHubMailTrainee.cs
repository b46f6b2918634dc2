/*
 * Ties one trainee to one career hub mail log entry and keeps a mail body per trainee, so the text
 * can differ between recipients of the same log.
 */
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.MailLog
{
    public class CareerHubMailTrainee : BaseEntity<int>
    {
        public int CareerHubMailLogId { get; set; }

        public virtual CareerHubMailLog CareerHubMailLog { get; set; }

        public int TraineeId { get; set; }

        public virtual BRARERIX.Entity.Participant.Trainee Trainee { get; set; }

        public string MailBody { get; set; }
    }
}
