/*
 * Describes one training round: start and completion, the application window, online application
 * schedules, entry criteria, placement closing, invoice setups and the instructor feedback window.
 * Its courses are linked through RoundCourse.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Invoice;

namespace BRARERIX.Entity.RoundReference
{
    public class Round : BaseEntity<int>
    {
        public string RoundNo { get; set; }
        public DateTime? RoundStartDate { get; set; }
        public bool RoundComplete { get; set; }
        public DateTime? RoundCompleteDate { get; set; }
        public virtual ICollection<RoundCourse> RoundCourses { get; set; }
        public DateTime? ApplyDateFrom { get; set; }
        public DateTime? ApplyDateTo { get; set; }
        public DateTime? CandidateListAnnounceDate { get; set; }

        public bool IsOnlineApplication { get; set; }
        public string OnlineApplicationSchedule { get; set; }
        public string OnlineApplicationAdmitCardSchedule { get; set; }
        //Career Hub 
        public int? AgeLimit { get; set; }
        public double? MinimumGpa { get; set; }
        public int? MinimumDivision { get; set; }

        public DateTime? CareerHubAllowedUpdate { get; set; }
        public virtual ICollection<InvoiceSetup> InvoiceSetups { get; set; }

        // For Placment 
        public bool IsPlacementClosed { get; set; }
        public DateTime? PlacementClosingDate { get; set; }

        /// <summary>
        /// InvoiceRaiseDay is a non-nullable int, so an unset value reads as 0 rather than null.
        /// </summary>
        public int InvoiceRaiseDay { get; set; }

        public DateTime? InstructorFeedbackFromDate { get; set; }
        public DateTime? InstructorFeedbackToDate { get; set; }
        public int? InstructorFeedbackAllowedFromDay { get; set; }
        public int? InstructorFeedbackAllowedToDay { get; set; }

    }
}
