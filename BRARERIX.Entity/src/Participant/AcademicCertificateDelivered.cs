/*
 * Records an academic certificate delivered to a trainee, with its creation time and the user
 * Guid.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class AcademicCertificateDelivered : BaseEntity<int>
    {
        public Trainee Trainee { get; set; }
        public DateTime DateCreated { get; set; }
        public Guid UserId { get; set; } 
    }
}
