/*
 * Links one trainee to a JobPost and tracks the outcome: email date, organisation feedback, a
 * negative flag, interview and written exam with their dates, current status and remarks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Transaction
{
    public class JobPostTrainee : BaseEntity<int>
    {
        public int JobPostId { get; set; }
        public virtual JobPost JobPost { get; set; }
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public DateTime? EmailDate { get; set; }
        public string OrganizationFeedBack { get; set; }
        public bool IsNagative { get; set; }
        /// <summary>
        /// Each "Faced" boolean has its own nullable date; the flag and the date can disagree
        /// because nothing here ties them together.
        /// </summary>
        public bool InterviewFaced { get; set; }
        public DateTime? InterviewDate { get; set; }
        public bool WrittenExamFaced { get; set; }
        public DateTime? WrittenExamDate { get; set; }
        public string CurrentStatus { get; set; }
        public string Remarks { get; set; }


    }
}
