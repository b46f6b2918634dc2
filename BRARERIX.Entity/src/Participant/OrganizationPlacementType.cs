/*
 * Names a category of employer organization with a description and lists the organizations in it,
 * plus a Deleted flag and an optional DeleteDate.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Participant
{
    public class OrganizationPlacementType : BaseEntity<int>
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public System.Collections.Generic.ICollection<OrganizationPlacement> OrganizationPlacements { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
