/*
 * Ties one trainee to one batch, sending both the ids and the related batch and trainee objects,
 * along with a CurrentBatch flag for this link.
 */
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class TraineeBatchDataContact
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int BatchId { get; set; }

        [DataMember]
        public BatchDataContact Batch { get; set; }

        [DataMember]
        public int TraineeId { get; set; }

        [DataMember]
        public TraineeDataContact Trainee { get; set; }

        [DataMember]
        public bool CurrentBatch { get; set; }
    }
}
