/*
 * Describes a branch of a bank, tied to a BankInfo row by BankInfoId, and lists the trainee bank
 * accounts held at it.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Participant
{
    public class BankBranch : BaseEntity<int>
    {
        public string BranchCode { get; set; }
        public string Name { get; set; }
        public int BankInfoId { get; set; }
        public virtual BankInfo BankInfo { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public virtual ICollection<TraineeBankAccount> TraineeBankAccounts { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
