/*
 * An entity with a soft-delete flag, Deleted, and an optional DeleteDate.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class AdditionalInfo : BaseEntity<int>
    {
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
