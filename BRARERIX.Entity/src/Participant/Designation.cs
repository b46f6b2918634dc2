/*
 * Holds a named designation with remarks, a deletion flag and date, and the trainees linked to it.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Participant
{
    public class Designation : BaseEntity<int>
    {
        public string Name { get; set; }
        public string Remarks { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public virtual ICollection<Trainee> Trainees { get; set; }
    }
}
