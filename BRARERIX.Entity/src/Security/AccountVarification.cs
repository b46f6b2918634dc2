/*
 * Stores one account verification: a Guid token, expiry and UTC creation times, an account id, an
 * optional user Guid, code and salt bytes, and page and referrer URLs.
 */
using System;

namespace BRARERIX.Entity.Security
{
    public class AccountVarification : BaseEntity<int>
    {
        public Guid TokenNo { get; set; }
        public DateTime ExpiredOn { get; set; }
        public int TokeyType { get; set; }
        public string AccountId { get; set; }
        public string IpAddress { get; set; }
        public Guid? UserId { get; set; }
        /// <summary>
        /// CodeNo and Salt are raw bytes here, unlike the string CodeNo in RecoveryToken.
        /// </summary>
        public byte[] CodeNo { get; set; }
        public byte[] Salt { get; set; }
        public string PageUrl { get; set; }
        public string ReferrerUrl { get; set; }
        public DateTime CreatedOnUtc { get; set; }
    }
}
