/*
 * Records one visit to an OrganizationPlacement. It stores creation and visit dates, a contact
 * person, four free-text assessment fields, the next appointment, suggestions, follow-up and
 * remarks, plus course, position, vacancy, findings, the entering user and linked feedback rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Transaction
{
    public class OrganizationVisit : BaseEntity<int>
    {
        public int OrganizationId { get; set; }
        public virtual OrganizationPlacement Organization { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime VisitedDate { get; set; }
        public string Strength { get; set; }
        public string Weakness { get; set; }
        public string Opportunities { get; set; }
        public string Threat { get; set; }
        public string ContactPerson { get; set; }
        /// <summary>
        /// Nullable, so a visit with no next appointment leaves this null.
        /// </summary>
        public DateTime? NextAppointmentDate { get; set; }
        public string AppointmentDetail { get; set; }
        public string Suggestion { get; set; }
        public string FollowupIssue { get; set; }
        public string Remark { get; set; }

        /// <summary>
        /// CourseName is plain text but declared virtual, so a derived type can override it.
        /// </summary>
        public virtual string CourseName{get;set;}
        public string Position { get; set; }
        public int Vacancy { get; set; }
        public string VisitFidings { get; set; }
        /// <summary>
        /// A non-nullable Guid, so it reads Guid.Empty when nothing assigns it.
        /// </summary>
        public System.Guid UserId { get; set; }
        public virtual ICollection<OrganizationVisitFeedback> OrganizationVisitFeedbacks { get; set; }
    }
}
