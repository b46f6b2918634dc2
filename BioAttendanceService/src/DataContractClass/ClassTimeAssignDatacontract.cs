/*
 * Carries a batch's class start and end time for one date through the WCF service, along with
 * approval and deletion state; only DataMember-marked properties are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class ClassTimeAssignDatacontract
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int BatchId { get; set; }

        [DataMember]
        public DateTime ClassDate { get; set; }

        /// <summary>
        /// Start and end times travel as free strings, so the contract itself enforces no time
        /// format.
        /// </summary>
        [DataMember]
        public string ClassStartTime { get; set; }

        [DataMember]
        public string ClassEndTime { get; set; }

        [DataMember]
        public DateTime? ApprovedDate { get; set; }

        [DataMember]
        public bool Approved { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        public DateTime? DeleteDate { get; set; }
    }
}
