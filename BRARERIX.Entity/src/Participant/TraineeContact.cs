/*
 * Joins a Trainee to a Contact with a creation time; its deletion timestamp is named DeletedDate,
 * not DeleteDate as in the other entities.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class TraineeContact : BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public int ContactId { get; set; }
        public virtual Contact Contact { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeletedDate { get; set; }
    }
}
