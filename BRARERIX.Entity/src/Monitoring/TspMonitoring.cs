/*
 * Holds one monitoring visit record for a batch faculty, tied to it by BatchFacultyId and its
 * navigation. It gathers yes/no checklist answers on lab facilities, trainee conduct and
 * instruction, along with class and quiz counts and free-text observations. It also records
 * problem, review and deletion dates. The visitor is stored only as a Guid; VisitorName and
 * Designation are NotMapped, so they are filled outside the database mapping and not persisted.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Monitoring
{
    public class TspMonitoring : BaseEntity<int>
    {
        /// <summary>
        /// Each bool is one checklist item; false is also the default, so an unanswered item cannot
        /// be told apart from a negative answer.
        /// </summary>
        public bool ComputersInWorkingOrder { get; set; }
        public bool ComputerConfiguration { get; set; }
        public bool GeneratorAndUps { get; set; }
        public bool ProjectorAndScreen { get; set; }
        public bool AirConditioning { get; set; }
        public bool InternetAvailable { get; set; }
        public bool Fan { get; set; }
        public bool DrinkingWaterSatisfactory { get; set; }
        public bool LabCleanlinessSatisfactory { get; set; }
        public bool PaPcNotificationsToTraineesCommunicatiedTimely { get; set; }
        public bool TspAccessToPis { get; set; }
        public bool LabLogSheet { get; set; }
        public bool TraineesFeedbackOnTechnicalContact { get; set; }
        public bool QuizzesWereArrangedOnaRegularBasis { get; set; }
        public bool InstructorsDeliveryIsEffective { get; set; }
        public bool GoodCommunicationBetweenInstructorAndTrainees { get; set; }
        public string Feedback { get; set; }
        /// <summary>
        /// Nullable, so a record with no fix yet can leave it empty.
        /// </summary>
        public DateTime? ProblemFixedDate { get; set; }
        public Guid? ReviewedBy { get; set; }

        public bool RoomLightingSufficient { get; set; }
        public bool SeatingArangementLabAsPrescribedFormat { get; set; }
        public bool SeperateToiletForFemaleTrainees { get; set; }
        public bool NeatlyDressedNetworkPowercable { get; set; }
        public bool TraineeCarryCoursewareIDCardInClass { get; set; }
        public bool SeperateSeatingArrangementForCM { get; set; }
        public bool BiometricDeviceAndPc { get; set; }
        public bool TechnicalContactPresentDuringVisit { get; set; }

        public int ClassType { get; set; }//Batch Types
        public string ReviewClassDetails { get; set; }
        public int ActutalClassNumber { get; set; }
        public int ScheduleClassNumber { get; set; }

        /// <summary>
        /// From and To bound the class range counted toward the monthly exam; nothing here keeps
        /// From at or below To.
        /// </summary>
        public int ClassIncludInMonthExamFrom { get; set; }
        public int ClassIncludInMonthExamTo { get; set; }

        public int NumberOfQuizzTakenSinceLastMonthlyExam { get; set; }
        public bool QuizzTakenBefAfClass { get; set; }
        public int NumberOfEvidenceExamTakenSinceLastMonthlyExam { get; set; }

        /// <summary>
        /// This and ProgressCalssProjectAssignmentId are plain int ids with no navigation property,
        /// so nothing in this class links them to another entity.
        /// </summary>
        public int PreparationForUpComVCESatifactoryId { get; set; }
        public bool ContactHandSessionDevSatisfactory { get; set; }
        public bool TraineesHaveLackOnTopic { get; set; }
        public int ProgressCalssProjectAssignmentId { get; set; }
        public bool InstructorTraineeInteractionSatisfact { get; set; }
        public bool DurationAndTimingClassBreak { get; set; }
        public bool InstructorIsPresentDuringEntireClass { get; set; }
        public bool AnyHardSoftInfrasProblem { get; set; }
        /// <summary>
        /// Despite the count-like name this is a string, so any number here is text and is not
        /// checked as numeric.
        /// </summary>
        public string NumberOfTraineesParticipantInMsExam{ get; set; }
        public string MotivationalDiscussion { get; set; }
        public string TraineesLeavePlicyImportance { get; set; }
        public string CareerHubImportance { get; set; }
        public string TraineesInfoUpdateCreerHubImprotance { get; set; }
        public string PlacementCellAndServices { get; set; }
        public string AppoinmentLetterSubmitting { get; set; }

        public bool CenterMangerPrsntDurnClass { get; set; }//Instructor & Trainning section
        public bool FeedbackOnCenterManagerSatisfactory { get; set; }
        public string InstructorAndTrainingObservation { get; set; }
        public string InfrastructureObservation { get; set; }
        public string LogisticsCommunicationObservation { get; set; }
        public int RoleNameId { get; set; }
        public int BatchFacultyId { get; set; }
        public virtual BatchFaculty BatchFaculty { get; set; }

        /// <summary>
        /// Guid of the visiting user; unlike ReviewedBy it is not nullable, so every record carries
        /// a visitor.
        /// </summary>
        public Guid VistorId { get; set; } // userId 
        /// <summary>
        /// NotMapped keeps this display value out of the Entity Framework mapping.
        /// </summary>
        [NotMapped]
        public string VisitorName { get; set; }

        [NotMapped]
        public string Designation { get; set; }

        /// <summary>
        /// VisitedDate is when the visit happened and CreatedDate when the record was made; both
        /// are non-nullable.
        /// </summary>
        public DateTime VisitedDate { get; set; }

        public DateTime CreatedDate { get; set; }
        public bool DagOutlineProvidedToTrainee { get; set; }
        public bool ReasonalbeAttendaceInClass { get; set; }
        public bool TraineesAreDisciplined { get; set; }
        public bool CoursewareDeliveredTimely { get; set; }
        public bool InstructorIsPunctual { get; set; }
        /// <summary>
        /// AnyProblem flags an issue, with ProblemDescription and the nullable ResolutiongDate
        /// describing and closing it.
        /// </summary>
        public bool AnyProblem { get; set; }
        public string ProblemDescription { get; set; }
        public DateTime? ResolutiongDate { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Deleted marks the row as removed while keeping it; DeleteDate is nullable so it can stay
        /// empty for live rows.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
