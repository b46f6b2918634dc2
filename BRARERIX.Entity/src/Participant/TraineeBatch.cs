using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Attendance.Online;
using BRARERIX.Entity.Transaction.Feedback;
using BRARERIX.Entity.Transaction.StatusActivity;

namespace BRARERIX.Entity.Participant
{
    /// <summary>
    ///     Class to represent a batch of trainee
    /// </summary>
    public class TraineeBatch : BaseEntity<int>
    {
        /// <summary>
        ///     Get or set batch id
        /// </summary>
        public int BatchId { get; set; }
        /// <summary>
        ///     Gets or sets the batch.
        /// </summary>
        /// <value>
        ///     The batch.
        /// </value>
        public virtual Batch Batch { get; set; }

        /// <summary>
        ///     Get or set trainee id
        /// </summary>
        public int TraineeId { get; set; }
        /// <summary>
        ///     Get or set the trainee info
        /// </summary>
        public virtual Trainee Trainee { get; set; }

        /// <summary>
        ///     Get or set the current batch, important when a trainee re-takes a course in another batch
        /// </summary>
        public bool CurrentBatch { get; set; }

        /// <summary>
        ///     Get or set the daily attendance check
        /// </summary>
        public virtual ICollection<DailyAttendance> DailyAttendances { get; set; }

        /// <summary>
        ///     Get or set the withdrawl
        /// </summary>
        public virtual ICollection<TraineeWithdrawl> TraineeWithdrawls { get; set; }

        /// <summary>
        ///     Get or set the examination marks
        /// </summary>
        public virtual ICollection<ExaminationMarksEntry> ExaminationMarksEntries { get; set; }

        /// <summary>
        ///     Get or set the transfer
        /// </summary>
        public virtual ICollection<TraineeTransfer> FromTraineeTransfers { get; set; }

        /// <summary>
        ///     Get or set the transfer
        /// </summary>
        public virtual ICollection<TraineeTransfer> ToTraineeTransfers { get; set; }

        /// <summary>
        ///     Get or set the vce examination marks entries
        /// </summary>
        public virtual ICollection<VceExaminationMarks> VceExaminationMarkses { get; set; }

        /// <summary>
        ///     Get or set the certificate issueds
        /// </summary>
        public virtual ICollection<CertificateIssued> CertificateIssueds { get; set; }

        /// <summary>
        ///     Get or set the placements postiions
        /// </summary>
        public virtual ICollection<TraineePlacement> TraineePlacements { get; set; }


        /// <summary>
        /// Get or set the trainee feedback
        /// </summary>
        public virtual ICollection<FeedbackTrainee> FeedbackTrainees { get; set; }

        /// <summary>
        ///     trainee's status and approval
        /// </summary>
        public virtual ICollection<StatusApprovel> StatusApprovels { get; set; }

        /// <summary>
        ///     Get or set deleted
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        ///     Get or set delete date
        /// </summary>
        public DateTime? DeleteDate { get; set; }
    }
}
