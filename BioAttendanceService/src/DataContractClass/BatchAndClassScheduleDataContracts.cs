/*
 * Serializable data contracts for batches and class schedules; only members marked DataMember are
 * sent.
 */
using System;
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    /// <summary>
    /// Fuller batch shape that nests provider and round course contracts and carries the nullable
    /// BatchEndDate.
    /// </summary>
    [DataContract]
    public class BatchDataContact
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string BatchNo { get; set; }

        [DataMember]
        public int TrainingServiceProviderId { get; set; }

        [DataMember]
        public TrainingServiceProviderDataContact TrainingServiceProvider { get; set; }

        [DataMember]
        public int RoundCourseId { get; set; }

        [DataMember]
        public RoundCourseDataContact RoundCourse { get; set; }

        [DataMember]
        public int NumberOfTrainee { get; set; }

        [DataMember]
        public int ClassStartingNo { get; set; }

        [DataMember]
        public int? PreviousBatchId { get; set; }

        [DataMember]
        public DateTime BatchStartDate { get; set; }

        [DataMember]
        public DateTime? BatchEndDate { get; set; }
    }

    /// <summary>
    /// Flat batch shape; the batch list queries fill only Id and BatchNo, so other members arrive
    /// as 0, null or DateTime.MinValue.
    /// </summary>
    [DataContract]
    public class BatchDataContract
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string BatchNo { get; set; }

        [DataMember]
        public int TrainingServiceProviderId { get; set; }
        
        [DataMember]
        public int RoundCourseId { get; set; }

        [DataMember]
        public int NumberOfTrainee { get; set; }

        [DataMember]
        public int ClassStartingNo { get; set; }

        [DataMember]
        public int? PreviousBatchId { get; set; }

        [DataMember]
        public DateTime BatchStartDate { get; set; }
    }

    /// <summary>
    /// SaveNewClassSchedule reads only BatchId and CourseScheduleId from this contract and sets the
    /// date from the clock.
    /// </summary>
    [DataContract]
    public class ClassScheduleDataContract
    {
       
        [DataMember]
        public int BatchId { get; set; }

        [DataMember]
        public BatchDataContact Batch { get; set; }

        [DataMember]
        public int CourseScheduleId { get; set; }

        [DataMember]
        public DateTime? AcutalDateByTsp { get; set; }

        [DataMember]        
        public DateTime? ActualDate { get; set; }

        [DataMember]
        public int? AttendanceBatchSetupId { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember] 
        public DateTime? DeleteDate { get; set; }
    }
}
