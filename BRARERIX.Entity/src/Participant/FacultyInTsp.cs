/*
 * Links a faculty member, stored as a Trainee, to a TrainingServiceProvider, with a Deleted flag
 * and an optional DeleteDate.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class FacultyInTsp : BaseEntity<int>
    {
        public int FacultyId { get; set; }
        public virtual Trainee Faculty { get; set; }
        public int TrainingServiceProviderId { get; set; }
        public virtual TrainingServiceProvider TrainingServiceProvider { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
