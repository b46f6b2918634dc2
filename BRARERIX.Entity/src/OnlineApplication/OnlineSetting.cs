/*
 * Holds admission limits as pairs: an int for an age limit or a minimum passing year, and a
 * Boolean beside each that marks whether that limit is switched on.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Configuration;

namespace BRARERIX.Entity.OnlineApplication
{
    public class OnlineSetting : BaseEntity<int>, ISettings
    {
        /// <summary>
        /// Every int here has a matching Is... Boolean; the two are set separately, so a limit
        /// value can be stored while its flag is false.
        /// </summary>
        public int PrivateUniversityCandidateAgeLimit { get; set; }

        public Boolean IsPrivateUniversityCandidateAgeLimit { get; set; }

        public int PublictUniversityCandidateAgeLimit { get; set; }

        public Boolean IsPublictUniversityCandidateAgeLimit { get; set; }

        public int DiplomaCandiateAgeLimit { get; set; }

        public Boolean IsDiplomaCandiateAgeLimit { get; set; }

        public int BachelorPrivateUniversityCandiateAgeLimit { get; set; }

        public Boolean IsBachelorPrivateUniversityCandiateAgeLimit { get; set; }

        public int BachelorPublicUniversityCandiateAgeLimit { get; set; }

        public Boolean IsBachelorPublicUniversityCandiateAgeLimit { get; set; }

        public int DiplomaMinimumPassingYear { get; set; }

        public Boolean IsDiplomaMinimumPassingYear { get; set; }

        public int BachelorMinimumPassingYear { get; set; }

        public Boolean IsBachelorMinimumPassingYear { get; set; }
    }
}
