/*
 * Carries one trainee's attendance for one class schedule through the WCF service: entry and exit
 * timestamps, the shift's in and out times as strings, a numeric status and a remark, plus
 * optional FromDate and ToDate values.
 */
using System;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class DailyAttendanceDataContact
    {
        [DataMember]
        public int TraineeBatchId { get; set; }
        [DataMember]
        public virtual TraineeBatchDataContact TraineeBatch { get; set; }

        [DataMember]
        public long ClassScheduleId { get; set; }

        [DataMember]
        public virtual ClassScheduleDataContract ClassSchedule { get; set; }

        [DataMember]
        public string BatchNo { get; set; }

        /// <summary>
        /// Both timestamps are nullable, so a record can be sent with no entry or exit recorded.
        /// </summary>
        [DataMember]
        public DateTime? AttendenceEntryTime { get; set; }
        [DataMember]
        public DateTime? AttendaceOutTime { get; set; }
       
        [DataMember]
        public string ShiftInTime { get; set; }

        [DataMember]
        public string ShiftOutTime { get; set; }

        [DataMember]
        public int AttendanceStatus { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
