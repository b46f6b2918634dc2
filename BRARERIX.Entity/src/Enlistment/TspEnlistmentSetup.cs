/*
 * Published enlistment settings: a title, an open window from FromDate to ToDate, and a set of
 * requirement switches, each paired with its threshold. Lab item specifications hang off it as
 * TspLabItemSetups, and applications attach to it through TspEnlistmentApplyDetails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Enlistment
{
    public class TspEnlistmentSetup : BaseEntity<int>
    {
        public int RoundId { get; set;}

        public string Title { get; set; }

        /// <summary>
        /// Both dates are required; nothing here checks that FromDate comes before ToDate.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }

        // other parameter setup during publishing the eoi

        public bool IsCompanyMinimumAgeEnable { get; set; }
        /// <summary>
        /// Sits beside IsCompanyMinimumAgeEnable, but the class itself does not tie the value to
        /// the switch. The same holds for every switch and threshold pair below.
        /// </summary>
        public int CompanyMinimumAge { get; set; }


        public bool PreferredCourseRequired { get; set; }
        /// <summary>
        /// Count thresholds are short, so they range up to 32767.
        /// </summary>
        public short MinimumPreferredCourseCount { get; set; }


        public bool FacultyRequired { get; set; }
        public short MinimumFacultyCount { get; set; }


        public bool LabRequired { get; set; }
        public short MinimumLabCount { get; set; }

        /// <summary>
        /// Size, length and breadth minimums are stored separately; no area is derived from length
        /// and breadth here.
        /// </summary>
        public decimal MinimumLabSizeInSq { get; set; }
        public decimal MinimumLabLength { get; set; }
        public decimal MinimumLabBreadth { get; set; }


        public bool InternetSpeedREquired { get; set; }
        /// <summary>
        /// A short, so only whole-number speeds can be stored.
        /// </summary>
        public short MimimumInternetSpeedInMb { get; set; }


        public bool LabItemRequired { get; set; }
        public short MinimumLabItemCount { get; set; }


        /// <summary>
        /// Three licence switches cover the licence itself, its image and its renewal image,
        /// alongside the two licence picture ids on TspEnlistmentApplication.
        /// </summary>
        public bool TradeLicenceRequired { get; set; }
        public bool TradeLicenceImageRequired { get; set; }
        public bool TradeLicenceRenewalImageRequired { get; set; }

        public virtual ICollection<TspLabItemSetup> TspLabItemSetups { get; set; }
        public virtual ICollection<TspEnlistmentApplyDetail> TspEnlistmentApplyDetails { get; set; }
    }
}
