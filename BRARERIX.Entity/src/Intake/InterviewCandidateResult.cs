/*
 * Holds one interviewer's verdict on one interview candidate: a recommendation code, rejection
 * details, remarks, preferences and several status fields. It links to the candidate, the
 * interviewer, an optional rejection ground and any award records made from it.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class InterviewCandidateResult : BaseEntity<int>
    {
        public int Recommendation { get; set; }
        public int? DaysRequiredForMs { get; set; }

        //Rejection
        public int? RejectionGroundId { get; set; }
        /// <summary>
        /// RejectionGroundId is nullable, so a result without a rejection ground leaves this
        /// navigation null.
        /// </summary>
        public virtual RejectionGround RejectionGround { get; set; }
        /// <summary>
        /// Free-text ground, kept alongside the optional RejectionGround reference.
        /// </summary>
        public string OtherRejectionGround { get; set; }


        public int IntakeInterivewCandidateId { get; set; }
        public virtual IntakeInterivewCandidate IntakeInterivewCandidate { get; set; }

        //Review
        public string ReviewCause { get; set; }

        //Comments
        public string Remarks { get; set; }

        //GAVE
        public bool IsGaveSelected { get; set; }

        /// <summary>
        /// Nullable, so it stays empty until a submit date is set.
        /// </summary>
        public DateTime? SubmitDate { get; set; }

        public int InterviewerId { get; set; }

        public int CandidateSelectedRound { get; set; }

        public int PreferedTrainingCityId { get; set; }
        public virtual Interviewer Interviewer { get; set; }

        public Guid LoggerId { get; set; }
        public bool SelectionPrefered { get; set; }
        public int? CoreCourseId { get; set; }
        public int TimeSlot { get; set; }
        public int? MsStatus { get; set; }
        public string DipInstituteName { get; set; }
        public bool? EmploymentStatus { get; set; }
        public int? EmploymentSector { get; set; }

        /// <summary>
        /// One result can lead to several awarded candidate records.
        /// </summary>
        public virtual ICollection<AwardedCandidate> AwardedCandidates { get; set; }
    }

}
