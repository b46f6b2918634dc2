/*
 * Defines exam rooms and the interview criteria for a round and course. A master row holds the
 * cut-off marks and owns child rows. Each child row adds one value of city, gender, marital
 * status, masters status or subject, so several values of one kind take several child rows.
 * Interview schedules point at the master.
 */
using System.Collections.Generic;
    
namespace BRARERIX.Entity.Intake
{
    /// <summary>
    /// A room at an exam venue with its number, floor and seat capacity; BhabanId is nullable, so a
    /// room need not have one.
    /// </summary>
    public class ExamRoomSeatBhaban : BaseEntity<int>
    {
        public int RoomNo { get; set; }
        public int MaximumCapacity { get; set; }
        public int FloorId { get; set; }
        public int? BhabanId { get; set; }
        public int ExamVenueId { get; set; }
        public virtual ExamVenue ExamVenue { get; set; }
        public ICollection<RoundAptitudeTestSeatPlan> RoundAptitudeTestSeatPlans { get; set; }
    }

    /// <summary>
    /// Root of one criteria set for a round and course; each child collection adds values of one
    /// kind, and interview schedules refer back to it.
    /// </summary>
    public class RoundInterviewCriteriaSetMaster : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public int CourseId { get; set; }
        public double CuttOfMarks { get; set; }

        public ICollection<RoundInterviewCriteriaSetOnCity> RoundInterviewCriteriaSetOnCites { get; set; }
        public ICollection<RoundInterviewCriteriaSetOnMastersStatus> RoundInterviewCriteriaSetOnMastersStatuses { get; set; }
        public ICollection<RoundInterviewCriteriaSetOnMaritalStatus> RoundInterviewCriteriaSetOnMaritalStatuses { get; set; }
        public ICollection<RoundInterviewCriteriaSetOnGender> RoundInterviewCriteriaSetOnGenders { get; set; }
        public ICollection<RoundInterviewCriteriaSetOnSubject> RoundInterviewCriteriaSetOnSubjects { get; set; }
        public ICollection<RoundIntakeInterviewSchedule> RoundIntakeInterviewSchedules { get; set; }
    }

    /// <summary>
    /// Each child row stores one value and the id of its master set; the same pattern repeats in
    /// the four classes below.
    /// </summary>
    public class RoundInterviewCriteriaSetOnCity : BaseEntity<int>
    {
        public int PreferedCity { get; set; }
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }
    }
    public class RoundInterviewCriteriaSetOnGender : BaseEntity<int>
    {
        public int GenderId { get; set; }
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }
    }

    public class RoundInterviewCriteriaSetOnMaritalStatus : BaseEntity<int>
    {
        public int MaritalStatusId { get; set; }
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }
    }

    public class RoundInterviewCriteriaSetOnMastersStatus : BaseEntity<int>
    {
        public int MastersStatusId { get; set; }
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }
    }

    public class RoundInterviewCriteriaSetOnSubject : BaseEntity<int>
    {
        public int SubjectId { get; set; }
        public int RoundInterviewCriteriaSetMasterId { get; set; }
        public virtual RoundInterviewCriteriaSetMaster RoundInterviewCriteriaSetMaster { get; set; }
    }


    
}
