/*
 * Records one certificate group submitted for an awarded candidate, with remarks, date, submitting
 * user and an IsDeleted flag.
 */
using System;

namespace BRARERIX.Entity.Intake
{
    public class SubmitCertificateBundle : BaseEntity<int>
    {
        public int AwardedCandidateId { get; set; }
        public virtual AwardedCandidate AwardedCandidate { get; set; }
        public int CertificateGroupId { get; set; }
        public bool IsDeleted { get; set; }
        public string Remarks { get; set; }
        public DateTime SubmitDate { get; set; }
        public Guid UserId { get; set; }
    }
}
