/*
 * A registration token of a numeric type for an email address and reference, identified by a Guid
 * TokenNo and carrying an ExpiredOn time.
 */
using System;

namespace BRARERIX.Entity.Transaction
{
    public class RegistrationToken : BaseEntity<int>
    {
        public int RegistrationType { get; set; }
        public string Email { get; set; }
        public string Reference { get; set; }
        
        public DateTime ExpiredOn { get; set; }
        public Guid TokenNo { get; set; }
    }
}
