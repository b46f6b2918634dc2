/*
 * A keyword category for organisation visit feedback. It has a description, a stored count and
 * rating, a deletion flag, and the OrganizationVisitFeedback rows that use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Transaction
{
    public class OrganizationFeedbackCategory:BaseEntity<int>
    {
        /// <summary>
        /// The Display attribute labels Name as "Keyword" wherever labels are built from
        /// data-annotation metadata.
        /// </summary>
        [Display(Name = "Keyword")]
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// count is a stored value, not computed from OrganizationVisitFeedbacks here.
        /// </summary>
        public int count { get; set; }
        public int Rating { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        public virtual ICollection<OrganizationVisitFeedback> OrganizationVisitFeedbacks { get; set; }
        
    }
}
