using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Enlistment;
using BRARERIX.Entity.MailLog;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Attendance.Online;
using BRARERIX.Entity.Transaction.Career;
using BRARERIX.Entity.Transaction.Feedback;
using BRARERIX.Entity.Transaction.StatusActivity;

namespace BRARERIX.Entity.Participant
{
    using Examination;

    /// <summary>
    ///     Class to represent a trainee
    /// </summary>
    public class Trainee : BaseEntity<int>
    {
        /// <summary>
        ///     Get or set the trainee number
        /// </summary>
        public string TraineeNo { get; set; }

        /// <summary>
        ///     Get or set the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Get or set the gender
        /// </summary>
        public int Gender { get; set; }

        /// <summary>
        ///     Get or set the father's name
        /// </summary>
        public string FatherName { get; set; }

        /// <summary>
        ///     Get or set the mother's name
        /// </summary>
        public string MotherName { get; set; }

        /// <summary>
        ///     Get or set the national ID number
        /// </summary>
        public string NationalId { get; set; }

        /// <summary>
        ///     Get or set the mobil number
        /// </summary>
        [RegularExpression("^(?:\\+88|01)?(?:\\d{11}|\\d{13})$", ErrorMessage = "Invalid Phone")]
        public string MobilNo { get; set; }

        /// <summary>
        ///     Get or set the phone number
        /// </summary>
        public string PholeNo { get; set; }

        /// <summary>
        ///     Get or set the email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        ///     Get or set the latest education
        /// </summary>
        public string LastEducation { get; set; }

        /// <summary>
        ///     Get or set the trainee status
        /// </summary>
        public int TraineeStatus { get; set; }

        /// <summary>
        ///     Get or set how many more retake is allowed
        /// </summary>
        public int RetakeAvailable { get; set; }

        /// <summary>
        ///     Get or set how many more mid monthly retake is allowed
        /// </summary>
        public int MidMonthlyRetakeAvailable { get; set; }

        /// <summary>
        ///     Get or set the designation
        /// </summary>
        public int? DesignationId { get; set; }

        /// <summary>
        ///     Vendor certificate id
        /// </summary>
        public string VendorCertificateId { get; set; }

        /// <summary>
        ///     Get or set the designation
        /// </summary>
        public virtual Designation Designation { get; set; }

        /// <summary>
        ///     Gets or sets the URL to the photo
        /// </summary>
        [NotMapped]
        public string PhotoUrl { get; set; }

        /// <summary>
        ///     Trainee's account
        /// </summary>
        public virtual TraineeBankAccount TraineeBankAccount { get; set; }

        /// <summary>
        ///     Batches this trainee is belongs to
        /// </summary>
        public virtual ICollection<TraineeBatch> TraineeBatches { get; set; }

        /// <summary>
        ///     Batches maintain by this trainee
        /// </summary>
        public virtual ICollection<BatchFaculty> BatchFaculties { get; set; }

        /// <summary>
        ///     Academic details
        /// </summary>
        public virtual ICollection<AcademicDetail> AcademicDetails { get; set; }

        /// <summary>
        ///     Trainee Work experiences
        /// </summary>
        public virtual ICollection<TraineeExperience> TraineeExperiences { get; set; }

        /// <summary>
        ///     Trainee reference
        /// </summary>
        public virtual ICollection<TraineeReference> TraineeReferenceses { get; set; }

        /// <summary>
        ///     Training certification
        /// </summary>
        public virtual ICollection<TrainingCertification> TrainingCertifications { get; set; }

        /// <summary>
        ///     Additional information
        /// </summary>
        public virtual ICollection<AdditionalInfo> AdditionalInfos { get; set; }

        /// <summary>
        ///     Vendor certificates
        /// </summary>
        public virtual ICollection<VendorCertificate> VendorCertificates { get; set; }

        /// <summary>
        ///     Mapping between faculty and Training service provider
        /// </summary>
        public virtual ICollection<FacultyInTsp> FacultyInTsps { get; set; }

        /// <summary>
        ///     Career hub response of job
        /// </summary>
        public virtual ICollection<CareerHubMailTrainee> CareerHubMailTrainees { get; set; }

        /// <summary>
        /// Projects recorded against this trainee. This and every other navigation collection in
        /// the class is virtual, so lazy-loading proxies can fill it. No constructor initialises
        /// any of them, so on an instance made with new they are null until assigned. Child types
        /// that carry their own Deleted flag, such as TraineeBatch, TrainingCertification and
        /// VendorCertificate, come back in these collections with soft-deleted rows included unless
        /// the query filters them out.
        /// </summary>
        public virtual ICollection<TraineeProject> TraineeProjects { get; set; }

        /// <summary>
        ///     Enlistment faculties
        /// </summary>
        public virtual ICollection<TspEnlistmentFaculty> TspEnlistmentFaculties { get; set; }

        /// <summary>
        /// Job posts linked to this trainee. The link hangs off the trainee, not a TraineeBatch, so
        /// it does not change when CurrentBatch moves to another batch on a retake. Null on a new
        /// instance until assigned.
        /// </summary>
        public virtual ICollection<JobPostTrainee> JobPostTrainees { get; set; }

        /// <summary>
        ///     Trainee communicated by PMIS
        /// </summary>
        public virtual ICollection<TraineeCommunicated> TraineeCommunicateds { get; set; }

        /// <summary>
        ///     Academic certificate delivered information
        /// </summary>
        public virtual AcademicCertificateDelivered AcademicCertificateDelivered { get; set; }

        /// <summary>
        ///     teaching Engagement
        /// </summary>
        public virtual TeachingEngagement TeachingEngagement { get; set; }

        /// <summary>
        ///     Gets or sets personal detail.
        /// </summary>
        /// <value>
        ///     The personal detail.
        /// </value>
        public virtual PersonalDetail PersonalDetail { get; set; }

        /// <summary>
        ///     Gets or sets the instructor feedbacks.
        /// </summary>
        /// <value>
        ///     The instructor feedbacks.
        /// </value>
        public virtual ICollection<InstructorFeedback> InstructorFeedbacks { get; set; }

        /// <summary>
        ///     Gets or sets the note.
        /// </summary>
        /// <value>
        ///     The note.
        /// </value>
        public virtual string Note { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="Trainee" /> is deleted.
        /// </summary>
        /// <value>
        ///     <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted { get; set; }

        /// <summary>
        ///     Gets or sets the delete date.
        /// </summary>
        /// <value>
        ///     The delete date.
        /// </value>
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        ///     Gets or sets the last updated date.
        /// </summary>
        /// <value>The last updated date.</value>
        public DateTime? LastUpdatedDate { get; set; }

        /// <summary>
        ///     will be available in candidate's certificate download option
        /// </summary>
        public bool AllowIssueCertificate { get; set; }

        /// <summary>
        ///     list of TSP under PMIS supervision
        /// </summary>
        public virtual ICollection<TspManager> TspManagers { get; set; }

        /// <summary>
        ///     list of Trainee roles in system
        /// </summary>
        public virtual ICollection<TraineeRole> TraineeRoles { get; set; }

        /// <summary>
        ///     list of advance leaves of the trainee
        /// </summary>
        public virtual ICollection<Transaction.AdvanceLeave.AdvanceLeaveTrainee> AdvanceLeaveTrainees { get; set; }

        /// <summary>
        ///     Get or set the consultants
        /// </summary>
        public virtual ICollection<CourseConsultant> CourseConsultants { get; set; }

        /// <summary>
        /// Trainee skill added
        /// </summary>
        public virtual ICollection<TraineeKeySkill> TraineeKeySkills { get; set; }

        /// <summary>
        /// Online attendance rows kept directly on the trainee, apart from DailyAttendances, which
        /// belong to a TraineeBatch. Neither collection is derived from the other, so a report that
        /// needs both kinds of attendance has to read both.
        /// </summary>
        public virtual ICollection<OnlineTraineeAttendance> OnlineTraineeAttendances { get; set; }
        /// <summary>
        /// Link to the login user, keyed by Guid like AuditLog.UserId and the monitoring VistorId.
        /// It is nullable, so a trainee can exist with no user account, and callers must check
        /// HasValue before looking the user up. Nothing here stops two trainees holding the same
        /// UserId, so a lookup by it may match more than one row.
        /// </summary>
        public Guid? UserId { get; set; }
        public virtual Users.ApplicationUser ApplicationUser { get; set; }

        /// <summary>
        /// Trainee contacts
        /// </summary>
        public virtual ICollection<TraineeContact> TraineeContacts { get; set; }
    }
}
