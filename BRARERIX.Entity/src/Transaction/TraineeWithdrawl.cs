/*
 * Records a trainee's withdrawal from a batch: cause code, note, last attendance and exam,
 * withdrawal date, approval, confirmation and deletion fields. WithheldCauses supplies a fixed set
 * of cause codes drawn from WithDrawnCauseEnum.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRARERIX.Entity.Enumeration;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Transaction
{
    public class TraineeWithdrawl : BaseEntity<int>
    {
        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }

        /// <summary>
        /// Stored as an int, the same form as the codes WithheldCauses builds by casting
        /// WithDrawnCauseEnum values.
        /// </summary>
        public int WithDrawlCause { get; set; }
        public string Note { get; set; }
        public DateTime? LastAttendace { get; set; }
        public DateTime? LastExam { get; set; }
        public DateTime WithDrawlDate { get; set; }
        public bool Approved { get; set; }
        public DateTime? ApprovedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public string Remarks { get; set; }
        public DateTime? ConfirmWithdrawn { get; set; }
    }
    public static class WithheldCauses
    {
        public static int[] Causes {
            get
            {
                // Builds a new three-element array on every read, in the order Health,
                // Termination, Expelled. A caller that changes its copy therefore does not affect
                // later reads.
                return new int[] { (int)WithDrawnCauseEnum.Health, (int)WithDrawnCauseEnum.Termination, (int)WithDrawnCauseEnum.Expelled};
            }
        }
    }
}
