/*
 * Records one job held after a placement: it belongs to a TraineePlacement, may point at an
 * OrganizationPlacement, and carries salary, sector, and create and update stamps.
 */
using System;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Placement
{
    public class JobHistory : BaseEntity<int>
    {
        public int TraineePlacementId { get; set; }
        public virtual TraineePlacement TraineePlacement { get; set; }
        public int? OrgainzationId { get; set; }
        public virtual OrganizationPlacement Organization { get; set; }
        public DateTime JoiningDate { get; set; }
        public string Designation { get; set; }
        public string Responsibilities { get; set; }
        /// <summary>
        /// A float keeps about seven significant digits, so large salaries with cents may read back
        /// rounded.
        /// </summary>
        public float Salary { get; set; }
        public int JobSector { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public DateTime? CreateDate { get; set; }
        public Guid? CreateBy { get; set; }
        public Guid? UpdateBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
    }
}
