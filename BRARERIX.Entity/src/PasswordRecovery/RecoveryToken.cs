/*
 * One password recovery record: a user Guid, an expiry time, a Guid token, a numeric type, a code
 * string, and IP and MAC address strings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.PasswordRecovery
{
    public class RecoveryToken : BaseEntity<int>
    {
        public Guid UserId { get; set; }
        public DateTime ExpiredOn { get; set; }
        public Guid TokenNo { get; set; }
        public int TokeyType { get; set; }
        public string CodeNo { get; set; }
        public string IpAddress { get; set; }
        public String MacAddress { get; set; }
    }
}
