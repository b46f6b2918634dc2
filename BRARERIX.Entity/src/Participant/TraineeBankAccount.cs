using System.ComponentModel.DataAnnotations;

namespace BRARERIX.Entity.Participant
{
    /// <summary>
    ///     Class to represent a trainee's account not the system's account
    /// </summary>
    public class TraineeBankAccount : BaseEntity<int>
    {
        public string AccountNo { get; set; }
        public Trainee Trainee { get; set; }

        /// <summary>
        /// Non-nullable, so every bank account must reference a bank branch.
        /// </summary>
        public int BankBranchId { get; set; }
        public BankBranch BankBranch { get; set; }
    }
}
