/*
 * A job vacancy posted for an organisation, optionally tied to a course. It records contact
 * details, post and expiry dates, position, salary text, vacancy count and job requirements. A
 * review step is captured by PostChecked with its date and feedback, and linked trainees are held
 * in JobPostTrainees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Transaction
{
    public class JobPost : BaseEntity<int>
    {
        /// <summary>
        /// OrganizationName is plain text beside the nullable OrgainzationId, so a post can name an
        /// organisation without any linked Organization row.
        /// </summary>
        public string OrganizationName { get; set; }
        public int? OrgainzationId { get; set; }
        public virtual OrganizationPlacement Organization { get; set; }
        public string UserName { get; set; }
        public string MobileNo { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// PostDate and ValidUntil are both required, but nothing here checks that ValidUntil falls
        /// after PostDate.
        /// </summary>
        public DateTime PostDate { get; set; }
        public DateTime ValidUntil { get; set; }
        public string Position { get; set; }
        public string Responsibilities { get; set; }
        public string JobDescription { get; set; }
        public string SalaryRange { get; set; }
        public int VacancyCount { get; set; }
        public string UrlAddress { get; set; }
        /// <summary>
        /// CoursId is nullable, so Course may be absent.
        /// </summary>
        public int? CoursId { get; set; }
        public virtual Course Course { get; set; }
        public Guid? userId { get; set; }
        /// <summary>
        /// PostType is a plain int, and this type places no limit on its range.
        /// </summary>
        public int PostType { get; set; }
        public bool PostChecked { get; set; }
        public DateTime? PostCheckedDate { get; set; }
        public string PostCheckedFeedback { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public virtual ICollection<JobPostTrainee> JobPostTrainees { get; set; }

        public string EducationalRequirement { get; set; }
        /// <summary>
        /// Experience and JobType are nullable, so an unstated value is null rather than 0.
        /// </summary>
        public int? Experience { get; set; }
        public int? JobType { get; set; }
        public string JobLocation { get; set; }
        public string Remark { get; set; }
    }
}
