/*
 * Records a trainee's move from one TraineeBatch to another, with two dates, a note and a deletion
 * flag. TraineeList is an unmapped pairing of a TraineeBatch with a failed count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Transaction
{
    /// <summary>
    /// NotMapped keeps TraineeList out of the database mapping, so it only carries data in memory.
    /// </summary>
    [NotMapped]
    public class TraineeList
    {
        public TraineeBatch TraineeBatch { get; set; }
        public int FailedCount { get; set; }
    }
    public class TraineeTransfer:BaseEntity<int>
    {
        public int FromTraineeBatchId { get; set; }
        public virtual TraineeBatch FromTraineeBatch { get; set; }
        public int ToTraineeBatchId { get; set; }
        public virtual TraineeBatch ToTraineeBatch { get; set; }
        /// <summary>
        /// TransferDate and ToTransferDate are two separate required dates; nothing here relates
        /// one to the other.
        /// </summary>
        public DateTime TransferDate { get; set; }
        public DateTime ToTransferDate { get; set; }
        public string Note { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
