/*
 * Describes one scheduled class of a course for the WCF service: module, competency unit and
 * elements, the planned course schedule date, the actual class date and a faculty approval flag.
 */
using System;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class CourseClassScheduleDataContract
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int CourseScheduleId { get; set; }

        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public string CompetencyUnit { get; set; }

        [DataMember]
        public string Elements { get; set; }

        [DataMember]
        public string AcutalDateByTsp { get; set; }

        [DataMember]
        public string ActualDate { get; set; }

        [DataMember]
        public long ClassScheduleId { get; set; }

        [DataMember]
        public DateTime CourseScheduleDate { get; set; }

        /// <summary>
        /// Nullable, so a row can be sent with no class date, while CourseScheduleDate always
        /// carries a value.
        /// </summary>
        [DataMember]
        public DateTime? ClassDate { get; set; }

        [DataMember]
        public bool FacultyApproved { get; set; }
    }
}
