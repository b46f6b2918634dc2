/*
 * One pie chart row per course: trainees assigned and those withdrawn for examination or absence;
 * NotMapped gives it no table.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Reporting
{
    [NotMapped]
    public class TraineeWithdrawnForPaiChart : BaseEntity<int>
    {
        public int CourseId { get; set; }
        public string CourseTitle { get; set; }
        public int Assigned { get; set; }
        public int ExaminationWithdrawn { get; set; }
        public int AbsentWithdrawn { get; set; }
        
    }
}
