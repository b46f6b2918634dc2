/*
 * Links a Trainee record to a Course, with an optional joining date and a required creation date;
 * the Deleted flag and DeleteDate are separate fields that callers set together.
 */
using System;
using BRARERIX.Entity.Participant;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.RoundReference
{
     public class CourseConsultant : BaseEntity<int>
    {
         public int CourseId { get; set; }
         public virtual Course Course { get; set; }
       
           public int TraineeId { get; set; }
           public virtual Trainee Trainee { get; set; }
           public DateTime? JoiningDate { get; set; }
           public DateTime CreatedDate { get; set; }
           public bool Deleted { get; set; }
           public DateTime? DeleteDate { get; set; }
    }
}
