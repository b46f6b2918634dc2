/*
 * Records one placement outcome for a trainee-batch entry. It holds the employer name and address
 * as text, plus an optional OrganizationPlacement link, job details, status flags and the
 * JobHistory rows that follow it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Enumeration;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Placement
{
    public class TraineePlacement:BaseEntity<int>
    {
        public int TraineeBatchId { get; set; }
        public virtual TraineeBatch TraineeBatch { get; set; }
        public DateTime PlacementDate { get; set; }
        /// <summary>
        /// These text fields are separate from OrgainzationId, so a placement can name an employer
        /// that has no OrganizationPlacement row.
        /// </summary>
        public string OrganizationName { get; set; }
        public string OrganizationAddress { get; set; }
        public string Designation { get; set; }
        public string Responsibilities { get; set; }
        public int? OrgainzationId { get; set; }
        public virtual OrganizationPlacement Organization { get; set; }
        public float Salary { get; set; }
        public int JobSource { get; set; }
        public int JobSector { get; set; }
        public int JobTypeId { get; set; }
        /// <summary>
        /// Recomputed on every read by casting JobTypeId, and it has no setter, so only JobTypeId
        /// holds the value. Any int casts without error; for example, an id with no matching enum
        /// member still yields a JobTypeEnum of that number.
        /// </summary>
        public JobTypeEnum JobType { get { return (JobTypeEnum)JobTypeId; } }
        public bool Intern { get; set; }          //ind True or False value , Intern or not Intern Trainee 
        public bool AppLetterRec { get; set; }    //CV Apllication Letter Deliverd or Not 
        public bool Placed { get; set; }          //I place or not 
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public string Note { get; set; }
        //Career Hub
        public DateTime? CreateDate { get; set; }
        public Guid? CreateBy { get; set; }
        public Guid? UpdateBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public virtual ICollection<JobHistory> JobHistories { get; set; }
    }
}
