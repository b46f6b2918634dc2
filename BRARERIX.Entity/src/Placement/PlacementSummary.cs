/*
 * Carries per-round placement counts for display rather than storage. [NotMapped] keeps it out of
 * the database mapping, and each Display name supplies a label, such as BatchCount shown as
 * "Batches".
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Placement
{
    [NotMapped]
    public class PlacementSummary
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Round Id")]
        public int RoundId { get; set; }
        /// <summary>
        /// Each count is an independent int that defaults to 0, so a round with no data shows zeros
        /// rather than blanks.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Batches")]
        public int BatchCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Assigned")]       
        public int AssignedTraineeCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Completed")]       
        public int CompletedTraineeCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Withdrawn")]       
        public int WithdrawnTraineeCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Placed")]       
        public int PlacedTraineeCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Not Placed")]       
        public int NotPlacedTraineeCount { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Appointment Latter")]       
        public int AppointmentLatterCount { get; set; }
    }
}
