/*
 * Describes an employer organization with its contact, address and contact-person details. It
 * lists the job posts, trainee placements, organization visits and job histories that point at it.
 * The tistransaction alias shortens references to the Transaction namespace.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Common;
using tistransaction = BRARERIX.Entity.Transaction;


namespace BRARERIX.Entity.Participant
{
    public class OrganizationPlacement : BaseEntity<int>
    {
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string OfficePhone { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// CompanyType text and the optional CompanyTypeId with its OrganizationPlacementType
        /// navigation are separate properties. Changing one does not change the other, so both must
        /// be set together to stay consistent.
        /// </summary>
        public string CompanyType { get; set; }
        public virtual OrganizationPlacementType OrganizationPlacementType { get; set; }
        public int? CompanyTypeId { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string WebSite { get; set; }
        public string Area { get; set; }
        public string OptionalEmail { get; set; }
        public string ContactPerson { get; set; }
        public string ContactPersonDesignation { get; set; }
        public string ContactPersonMobile { get; set; }

        public virtual ICollection<tistransaction.JobPost> JobPosts { get; set; }

        //Career Hub
        public virtual ICollection<BRARERIX.Entity.Placement.TraineePlacement> TraineePlacements { get; set; }
        public virtual ICollection<tistransaction.OrganizationVisit> OrganizationVisits { get; set; }
        public virtual ICollection<BRARERIX.Entity.Placement.JobHistory> JobHistories { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
