/*
 * Join row recording that an application applied under a TspEnlistmentSetup, with its apply date,
 * information text and later inspection result.
 */
using System;

namespace BRARERIX.Entity.Enlistment
{
    public class TspEnlistmentApplyDetail : BaseEntity<int>
    {
        /// <summary>
        /// Nullable here, while TspEnlistmentSetup.RoundId is a required int.
        /// </summary>
        public int? RoundId { get; set; }

        public int TspEnlistmentSetupId { get; set; }
        public virtual TspEnlistmentSetup TspEnlistmentSetup {get;set;}


        public int TspEnlistmentApplicationId {get;set;}
        public virtual TspEnlistmentApplication TspEnlistmentApplication {get;set;}

	    public string InformationDetail {get;set;}

        public DateTime ApplyDate { get; set; }


        /// <summary>
        /// Inspection date and inspector Guid are nullable, so both stay null until an inspection
        /// is recorded.
        /// </summary>
        public DateTime? InspectionDate{get;set;}
        public Guid? InspectedBy {get;set;}

        public string InspectionDetail {get;set;}
    }
}
