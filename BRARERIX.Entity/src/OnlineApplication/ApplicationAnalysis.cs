/*
 * Carries one row of application figures keyed by round, age, course, marital status, preferred
 * city, gender and optional districts, with TotalApplication as a count for that combination.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.OnlineApplication
{
    /// <summary>
    /// NotMapped gives this class no table of its own.
    /// </summary>
    [NotMapped]
    public class ApplicationAnalysis : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public int Age { get; set; }
        public int CourserId {get; set;}
        public int MaritalStatusId { get; set; }
        /// <summary>
        /// These read-only views cast the stored ids to enums; an id with no matching member still
        /// casts without error to an unnamed value.
        /// </summary>
        public MaritalStatusEnum MaritalStatus
        {
            get
            {
                return (MaritalStatusEnum)MaritalStatusId;
            }
        }
        public int PreferredCourseCityId { get; set; }
        public int GenderId { get; set; }
        public GenderEnum Gender
        {
            get
            {
                return (GenderEnum)GenderId;
            }
        }
        public int? PresentDistrictId { get; set; }
        public int? PermanentDistrictId { get; set; }
        public int TotalApplication { get; set; }
    }
}
