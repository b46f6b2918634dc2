/*
 * Records a leave date and cause for a trainee, with a numeric CourseType code and a creation
 * date; Deleted and DeleteDate are separate fields.
 */
using System;
using BRARERIX.Entity.Participant;
using System.ComponentModel.DataAnnotations;

namespace BRARERIX.Entity.Transaction.AdvanceLeave
{
    public class AdvanceLeaveTrainee : BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public DateTime LeaveDate { get; set; }
        public int CourseType { get; set; }
        public string Cause { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
