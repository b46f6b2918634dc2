/*
 * Pairs one OrganizationVisit with one OrganizationFeedbackCategory; both classes hold collections
 * of these rows, so a visit can carry several keywords and a keyword can appear on many visits.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Transaction
{
    /// <summary>
    /// Join row between a visit and one feedback category.
    /// </summary>
    public class OrganizationVisitFeedback : BaseEntity<int>
    {
        /// <summary>
        /// Each id names the row behind the navigation property on the next line.
        /// </summary>
        public int OrganizationVisitId { get; set; }
        public virtual OrganizationVisit OrganizationVisit { get; set; }
        public int OrganizationFeedbackCategoryId { get; set; }
        public virtual OrganizationFeedbackCategory OrganizationFeedbackCategory { get; set; }
    }
}
