/*
 * Describes a training round with its number, start date and completion state, and lists the
 * round's course assignments as RoundCourseDataContact records that each point back to a round.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class RoundDataContact
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RoundNo { get; set; }

        [DataMember]
        public DateTime? RoundStartDate { get; set; }

        [DataMember]
        public bool RoundComplete { get; set; }

        [DataMember]
        public DateTime? RoundCompleteDate { get; set; }

        [DataMember]
        public virtual List<RoundCourseDataContact> RoundCourses { get; set; }
    }
}
