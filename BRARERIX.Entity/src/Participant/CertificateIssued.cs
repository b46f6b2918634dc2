/*
 * Records a certificate issued for one trainee-batch entry, with the issue date, an integer type,
 * the issuing user Guid, a Deleted flag and an optional DeleteDate.
 */
using System;

namespace BRARERIX.Entity.Participant
{
    public class CertificateIssued : BaseEntity<int>
    {
        public int TranineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }
        public DateTime IssuedDate { get; set; }
        public int CertificateType { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public Guid IssuedBy { get; set; }
    }
}
