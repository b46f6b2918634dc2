using System;

namespace BRARERIX.Entity.Participant
{
    /// <summary>
    ///     Class to represent the vendor certification
    /// </summary>
    public class VendorCertificate : BaseEntity<int>
    {
        /// <summary>
        ///     Get or set the title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///     Get or set the exam code number
        /// </summary>
        public string ExamCode { get; set; }

        /// <summary>
        ///     Get or set the certificate date
        /// </summary>
        public DateTime CertificateDate { get; set; }

        /// <summary>
        ///     Get or set the candidate id number
        /// </summary>
        public string CandidateId { get; set; }

        /// <summary>
        ///     Get or set the detail
        /// </summary>
        public string Detail { get; set; }

        /// <summary>
        ///     Get or set the trainee id
        /// </summary>
        public int TraineeId { get; set; }

        /// <summary>
        ///     Get or set the trainee info
        /// </summary>
        public virtual Trainee Trainee { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="VendorCertificate"/> is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted { get; set; }
        /// <summary>
        /// Nullable companion to Deleted, recording when the certificate was soft-deleted and left
        /// null while it is live. This class does not tie the two together, so code that sets
        /// Deleted must set this date as well. Unlike CertificateDate, it has no value until
        /// assigned.
        /// </summary>
        public DateTime? DeleteDate { get; set; }
    }
}
