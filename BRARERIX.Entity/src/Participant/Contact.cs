/*
 * Stores one contact value of a given ContactType, which is shared with trainees through
 * TraineeContact rows.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Participant
{
    public class Contact : BaseEntity<int>
    {
        public int ContactTypeId { get; set; }
        public virtual ContactType ContactType { get; set; }
        public string Value { get; set; }

        public virtual ICollection<TraineeContact> TraineeContacts { get; set; }
    }
}
