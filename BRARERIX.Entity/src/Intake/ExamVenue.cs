/*
 * Describes an exam venue with two names, an address and a city, and links to its rooms and to the
 * aptitude test sessions held there.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class ExamVenue : BaseEntity<int>
    {
        public string ExamVenueName { get; set; }

        public string ExamVenueBangName { get; set; }

        public string ExamVenueAddress { get; set; }

        public int PreferredCityId { get; set; }

        /// <summary>
        /// Cast without a range check, so an id with no matching member yields an unnamed enum
        /// value.
        /// </summary>
        public PreferedCityEnum PreferredCity { get { return (PreferedCityEnum)PreferredCityId; } }

        public ICollection<ExamRoomSeatBhaban> ExamRoomSeatBhabans { get; set; }
        public ICollection<RoundAptitudeTestShchedule> RoundAptitudeTestShchedules { get; set; }
    }
}
