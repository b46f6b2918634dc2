/*
 * Defines one aptitude test session for a round: date, time text, venue, slot, city, and a
 * numbering range with a total. It also holds the seat plans that spread its applicants over
 * rooms.
 */
using System.Collections.Generic;
using BRARERIX.Entity.Enumeration;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Intake
{
    public class RoundAptitudeTestShchedule : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public virtual Round Round { get; set; }
        public string ExamTime { get; set; }
        public System.DateTime ExamDate { get; set; }
        public int ExamVenueId { get; set; }
        public virtual ExamVenue ExamVenue { get; set; }
        public int SlotId { get; set; }
        /// <summary>
        /// Cast without a range check, like PreferredCity below; an undefined id gives an unnamed
        /// SlotEnum value.
        /// </summary>
        public SlotEnum Slot { get { return (SlotEnum) SlotId; } }
        public int StartNo { get; set; }
        /// <summary>
        /// Nullable, so a session can have a start number with no end number set.
        /// </summary>
        public int? EndNo { get; set; }
        public int TotalCount { get; set; }
        public int PreferredCityId { get; set; }

        public PreferedCityEnum PreferredCity { get { return (PreferedCityEnum)PreferredCityId; } }

        public ICollection<RoundAptitudeTestSeatPlan> RoundAptitudeTestSeatPlans { get; set; }

    }
}
