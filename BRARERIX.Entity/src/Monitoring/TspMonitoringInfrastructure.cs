/*
 * Records an infrastructure-focused monitoring visit for a batch faculty, with the same visit
 * fields as TspMonitoring: BatchFacultyId, visitor Guid, visit and creation dates, role id and
 * remarks. Each checklist item is a triple of a bool, a ProbDescription string and a nullable
 * ResolutionDate. That lets one record note a failed item, describe it and later date its
 * resolution. IsProblemFound gives one overall flag, and Deleted with DeleteDate records removal
 * in place.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Monitoring
{
    public class TspMonitoringInfrastructure : BaseEntity<int>
    {
        /// <summary>
        /// Required foreign key; the virtual BatchFaculty navigation below resolves to the same
        /// row.
        /// </summary>
        public int BatchFacultyId { get; set; }
        public virtual BatchFaculty BatchFaculty { get; set; }

        /// <summary>
        /// Visitor user Guid, not nullable; the name and designation of that user are NotMapped, so
        /// they come from outside this table.
        /// </summary>
        public Guid VistorId { get; set; } // userId 
        [NotMapped]
        public string VisitorName { get; set; }
        
        [NotMapped]
        public string Designation { get; set; }
        /// <summary>
        /// VisitedDate holds when the visit took place and CreatedDate when the record was saved;
        /// both are non-nullable.
        /// </summary>
        public DateTime VisitedDate { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Role id as a plain int with no navigation here.
        /// </summary>
        public int RoleNameId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Overall problem flag kept separately from the items; nothing in this class derives it
        /// from the item booleans, so the two can disagree if not set together.
        /// </summary>
        public bool IsProblemFound { get; set; }
        /// <summary>
        /// Item pattern: the bool answers the check, the ProbDescription text explains a failure,
        /// and the nullable ResolutionDate is left empty until a fix date is entered. For example,
        /// a visit finding no internet stores InternetAvailable as false with a description, and a
        /// date is added once the link works.
        /// </summary>
        public bool ComputersInWorkingOrder { get; set; }
        public string ComputersInWorkingOrderProbDescription { get; set; }
        /// <summary>
        /// Nullable so an unresolved or never-failed item can leave it empty.
        /// </summary>
        public DateTime? ComputersInWorkingOrderResolutionDate { get; set; }

        /// <summary>
        /// Same bool, description and date triple as above, repeated for each facility check
        /// through LabCleanlinessSatisfactory.
        /// </summary>
        public bool ComputerConfigurationAsPerRequirement { get; set; }
        public string ComputerConfigurationAsPerRequirementProbDescription { get; set; }
        public DateTime? ComputerConfigurationAsPerRequirementResolutionDate { get; set; }
        public bool GeneratorAndUps { get; set; }
        public string GeneratorAndUpsProbDescription { get; set; }
        public DateTime? GeneratorAndUpsResolutionDate { get; set; }
        public bool ProjectorAndScreen { get; set; }
        public string ProjectorAndScreenProbDescription { get; set; }
        public DateTime? ProjectorAndScreenResolutionDate { get; set; }
        public bool AirConditioning { get; set; }
        public string AirConditioningProbDescription { get; set; }
        public DateTime? AirConditioningResolutionDate { get; set; }
        public bool InternetAvailable { get; set; }
        public string InternetAvailableProbDescription { get; set; }
        public DateTime? InternetAvailableResolutionDate { get; set; }
        public bool Fan { get; set; }
        public string FanProbDescription { get; set; }
        public DateTime? FanResolutionDate { get; set; }
        public bool RoomLightingSufficient { get; set; }
        public string RoomLightingSufficientProbDescription { get; set; }
        public DateTime? RoomLightingSufficientResolutionDate { get; set; }
        public bool DrinkingWaterSatisfactory { get; set; }
        public string DrinkingWaterSatisfactoryProbDescription { get; set; }
        public DateTime? DrinkingWaterSatisfactoryResolutionDate { get; set; }
        public bool LabCleanlinessSatisfactory { get; set; }
        public string LabCleanlinessSatisfactoryProbDescription { get; set; }
        public DateTime? LabCleanlinessSatisfactoryResolutionDate { get; set; }

        /// <summary>
        /// Layout, sanitation, cabling and courseware items follow the same triple.
        /// </summary>
        public bool SeatingArangementLabAsPrescribedFormat { get; set; }
        public string SeatingArangementLabAsPrescribedFormatProbDescription { get; set; }
        public DateTime? SeatingArangementLabAsPrescribedFormatResolutionDate { get; set; }
        public bool SeperateToiletForFemaleTrainees { get; set; }
        public string SeperateToiletForFemaleTraineesProbDescription { get; set; }
        public DateTime? SeperateToiletForFemaleTraineesResolutionDate { get; set; }
        public bool NeatlyDressedNetworkPowercable { get; set; }
        public string NeatlyDressedNetworkPowercableProbDescription { get; set; }
        public DateTime? NeatlyDressedNetworkPowercableResolutionDate { get; set; }
        public bool CoursewareDeliveredTimely { get; set; }
        public string CoursewareDeliveredTimelyProbDescription { get; set; }
        public DateTime? CoursewareDeliveredTimelyResolutionDate { get; set; }
        public bool DagOutlineProvidedToTrainee { get; set; }
        public string DagOutlineProvidedToTraineeProbDescription { get; set; }
        public DateTime? DagOutlineProvidedToTraineeResolutionDate { get; set; }

        /// <summary>
        /// Communication, access and log-sheet items, again as bool, description and resolution
        /// date.
        /// </summary>
        public bool PaPcNotificationsToTraineesCommunicatiedTimely { get; set; }
        public string PaPcNotificationsToTraineesCommunicatiedTimelyProbDescription { get; set; }
        public DateTime? PaPcNotificationsToTraineesCommunicatiedTimelyResolutionDate { get; set; }
        public bool TspAccessToPis { get; set; }
        public string TspAccessToPisProbDescription { get; set; }
        public DateTime? TspAccessToPisResolutionDate { get; set; }
        public bool LabLogSheet { get; set; }
        public string LabLogSheetProbDescription { get; set; }
        public DateTime? LabLogSheetResolutionDate { get; set; }
        public bool TraineesFeedbackOnCenterManagerSatisfactory { get; set; }
        public string TraineesFeedbackOnCenterManagerSatisfactoryProbDescription { get; set; }
        public DateTime? TraineesFeedbackOnCenterManagerSatisfactorytResolutionDate { get; set; }
        /// <summary>
        /// Webcam coverage item; the ResolutionDate property below belongs to the same triple.
        /// </summary>
        public bool WebCamViewCoversAlltraineesAndInstructor { get; set; }
        public string WebCamViewCoversAlltraineesAndInstructorProbDescription { get; set; }

        public DateTime? WebCamViewCoversAlltraineesAndInstructorResolutionDate { get; set; }

        /// <summary>
        /// Router power, audio equipment, centre-manager seating and biometric device items.
        /// </summary>
        public bool UpsSupportForRouterAvailable { get; set; }
        public string UpsSupportForRouterAvailableProbDescription { get; set; }
        public DateTime? UpsSupportForRouterAvailableResolutionDate { get; set; }
        public bool HeadphonesMicrophonesSpeakerPresent { get; set; }
        public string HeadphonesMicrophonesSpeakerPresentProbDescription { get; set; }
        public DateTime? HeadphonesMicrophonesSpeakerPresentResolutionDate { get; set; }
        public bool SeperateSeatingArrangementForCM { get; set; }
        public string SeperateSeatingArrangementForCMProbDescription { get; set; }
        public DateTime? SeperateSeatingArrangementForCMResolutionDate { get; set; }
        public bool BiometricDeviceAndOthers { get; set; }
        public string BiometricDeviceAndOthersProbDescription { get; set; }
        public DateTime? BiometricDeviceAndOthersResolutionDate { get; set; }
        /// <summary>
        /// Presence, attendance and discipline items for the visit, each with its own description
        /// and resolution date.
        /// </summary>
        public bool CenterManagerPresentDuringVisit { get; set; }
        public string CenterManagerPresentDuringVisitProbDescription { get; set; }
        public DateTime? CenterManagerPresentDuringVisitResolutionDate { get; set; }
        public bool ReasonalbeAttendaceInClass { get; set; }
        public string ReasonalbeAttendaceInClassProbDescription { get; set; }
        public DateTime? ReasonalbeAttendaceInClassResolutionDate { get; set; }
        public bool TraineesAreDisciplined { get; set; }
        public string TraineesAreDisciplinedProbDescription { get; set; }
        public DateTime? TraineesAreDisciplinedResolutionDate { get; set; }
        public bool TraineeCarryCoursewareIDCardInClass { get; set; }
        public string TraineeCarryCoursewareIDCardInClassProbDescription { get; set; }
        public DateTime? TraineeCarryCoursewareIDCardInClassResolutionDate { get; set; }
        /// <summary>
        /// Mask-wearing check for instructor and trainees, the last item triple before the deletion
        /// fields.
        /// </summary>
        public bool InstructorTraineesWearMasks { get; set; }
        public string InstructorTraineesWearMasksProbDescription { get; set; }
        public DateTime? InstructorTraineesWearMasksResolutionDate { get; set; }
        /// <summary>
        /// Deleted keeps the row while marking it removed; the nullable DeleteDate can remain empty
        /// for rows still in use.
        /// </summary>
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
