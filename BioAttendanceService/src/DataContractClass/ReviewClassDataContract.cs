/*
 * Holds a review class entry for a batch on a given date, with an exam type, a note and
 * soft-delete fields, for exchange through the WCF service.
 */
using System;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class ReviewClassDataContract
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int BatchId { get; set; }

        [DataMember]
        public DateTime ClassDate { get; set; }

        [DataMember]
        public string ExamType { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        public DateTime? DeleteDate { get; set; }
    }
}
