/*
 * Links a round to a course with total hours and an hourly rate, both decimal so base-ten
 * fractions stay exact; a RoundDataContact lists these records in RoundCourses.
 */
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class RoundCourseDataContact
    {
        [DataMember]
        public int RoundId { get; set; }

        [DataMember]
        public virtual RoundDataContact Round { get; set; }

        [DataMember]
        public int CourseId { get; set; }

        [DataMember]
        public decimal TotalHours { get; set; }

        [DataMember]
        public decimal HourlyRate { get; set; }
    }
}
