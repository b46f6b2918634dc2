/*
 * Holds one applicant's online application for a round: identity, addresses, education, family and
 * marital details, how they heard of the program, exam and viva progress, payment, training zone
 * and course choices. Several ids appear twice, once as a stored int and once as a read-only enum
 * made by casting that int. Child collections link exam results, aptitude results, seat plans,
 * assignments and replacements back to the applicant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.Policy;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Entity.OnlineApplication
{
    public class CandidateInformation : BaseEntity<int> 
    {
        public int RoundId { get; set; }

        public string NationalId { get; set; }

        
        public string CandidateName { get; set; }
        
        public string NameOfFather { get; set; }
        public int ParmanentAddressId { get; set; }

        /// <summary>
        /// Permanent and present addresses are two separate references to the same Address type,
        /// each with its own id.
        /// </summary>
        public virtual BRARERIX.Entity.Common.Address ParmanentAddressRef { get; set; }

        public int PresentAddressId { get; set; }

        public virtual BRARERIX.Entity.Common.Address PresentAddressRef { get; set; }

        public DateTime DateOfBirth { get; set; }

        public string ContactPhoneNumber { get; set; }

        public int EducationalBackGroundId { get; set; }

        /// <summary>
        /// Each enum view in this class has no setter, so it changes only through its id; an id
        /// with no matching member still casts without error to an unnamed value.
        /// </summary>
        public EducationalBackGroundEnum EducationalBackGround
        {
            get
            {
                return (EducationalBackGroundEnum)EducationalBackGroundId;
            }
        } 

        public int Graduation { get; set; }

        public int CourserId { get; set; }

        /// <summary>
        /// Course reads from CourserId; CourseFirstChoice and CourseSecondChoice further down are
        /// separate nullable ints and are not tied to it.
        /// </summary>
        public CourseEnum Course
        {
            get
            {
                return (CourseEnum)CourserId;
            }
        }
         

        public int SubjectId { get; set; }

        public int PostGraduateCourseStatusId { get; set; }

        public PostGraduateStatusEnum PostGraduateCourseStatus
        {
            get
            {
                return (PostGraduateStatusEnum)PostGraduateCourseStatusId;
            }
        }

        public int MonthlyFamilyIncome { get; set; }

        public int MaritalStatusId { get; set; } 

        public MaritalStatusEnum MaritalStatus
        {
            get
            {
                return (MaritalStatusEnum)MaritalStatusId;
            }
        }

        /// <summary>
        /// PreferredCity is a non-nullable int while PreferredCourseCityId is nullable; nothing in
        /// this class links the two.
        /// </summary>
        public int PreferredCity { get; set; }
        public int? PreferredCourseCityId { get; set; }
        
        public int GenderId { get; set; }
        
        public GenderEnum Gender
        {
            get
            {
                return (GenderEnum)GenderId;
            }
        }

        public int PictureId { get; set; }

        public string Email { get; set; }

        public virtual ICollection<ExaminationResult> ExaminationResults { get; set; }

        /// <summary>
        /// The source flags are independent, so any number of them can be true together;
        /// NewspaperName and OtherSourch are plain strings that nothing here clears when their flag
        /// is false.
        /// </summary>
        public bool Newspaper { get; set; }

        public string NewspaperName { get; set; }

        public bool CurrentAffair { get; set; }

        public bool PastOrCurrentTrainee { get; set; }

        public bool LeafletOrPoster { get; set; }

        public bool TorlerelWebsite { get; set; }

        public bool Facebook { get; set; }

        public bool Other { get; set; }

        public string OtherSourch { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// The progress flags are separate Booleans with no order enforced here, so
        /// PassedInExamination can be true while ParticipateInExamination is false.
        /// </summary>
        public bool ParticipateInExamination { get; set; }

        public bool PassedInExamination { get; set; }

        public bool ParticipateInViva { get; set; }

        public bool AdmitCardSubmitted { get; set; }

        public DateTime? AdmitCardSubmittedDate { get; set; }

        /// <summary>
        /// Deleted and DeletedDate are set independently of each other; the date is nullable, so it
        /// can stay empty.
        /// </summary>
        public bool Deleted { get; set; }

        public DateTime? DeletedDate { get; set; }

        public virtual CandidateTransaction CandidateTransaction { get; set; }

        public string RejectedCause { get; set; }

        public string OfflineId { get; set; }

        /// <summary>
        /// The first and second training zone choices are both optional references to TrainingZone,
        /// each with its own nullable id.
        /// </summary>
        public int? TrainingZoneId { get; set; }

        public virtual BRARERIX.Entity.Common.TrainingZone TrainingZone { get; set; }

        public int? TrainingZoneIdSecondChoice { get; set; }
        public virtual BRARERIX.Entity.Common.TrainingZone TrainingZoneSecondChoice { get; set; }

        public int? PostGraduateSemesterNo { get; set; }

        public bool EnrolledInBscEng { get; set; }

        public virtual ICollection<RoundAptitudeTestResult> RoundAptitudeTestResults { get; set; }

        public virtual ICollection<AptApplicantRoundExamRoomSeatPlan> AptApplicantRoundExamRoomSeatPlans { get; set; }

        public virtual ICollection<TraineeAssign> TraineeAssigns { get; set; }

        public virtual ICollection<ReplaceOrInterchange> ReplaceOrInterchanges { get; set; }

        public int? CourseFirstChoice { get; set; }

        public int? CourseSecondChoice { get; set; }

        public string IpAddress { get; set; }

        public bool IsAgreed { get; set; }

        public bool CurrentlyInJob { get; set; }

        public DateTime? CurrentJobFromDate { get; set; }

        public bool AnyJobExperience { get; set; }

        public DateTime? JobExperienceFromDate { get; set; }

        public DateTime? JobExperienceToDate { get; set; }

        public bool AnyITTraining { get; set; }

        public string TrainingDetail { get; set; }
    }
}
