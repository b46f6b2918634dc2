/*
 * Describes one proposed training site within a TspEnlistmentApplication. It records the site
 * address, the commercial training start date, the planned lab count and the lab measurements,
 * plus a set of yes/no facility checks. It links back to its application through
 * TspEnlistmentApplicationId and the matching navigation property.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Enlistment
{
    public class TspEnlistmentSite : BaseEntity<int>
    {
        public int TspEnlistmentApplicationId { get; set; }
        public virtual TspEnlistmentApplication TspEnlistmentApplication { get; set; }
        public string SiteAddress { get; set; }
        public DateTime CommercialTrainingStartDate { get; set; }
        public int NumberOfProposedLab { get; set; }
        /// <summary>
        /// No initializer, so this stays null until something assigns or loads it; check for null
        /// before iterating.
        /// </summary>
        public virtual List<LabMeasurement> LabMeasurements { get; set; }
        /// <summary>
        /// Deleted and the nullable DeleteDate are independent fields; nothing in this type sets
        /// one when the other changes.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public int DisplayOrder { get; set; }
        public bool MinimumServerPcRequirement { get; set; }
        public bool ServerPcConnectedToLanUps { get; set; }
        public bool GeneratorAvailableForLab { get; set; }
        public bool MultimediaProjectorAvailableForLab { get; set; }
        public bool InternetConnectionWithProposedBandwidth { get; set; }
        public bool AirConditionAndFanAvailable { get; set; }
        public bool LiftAvailableHigherThanFifthFloor { get; set; }
        public bool SeparateToiletForMaleAndFemale { get; set; }
        public bool DocumentReferenceComplied { get; set; }
    }
}
