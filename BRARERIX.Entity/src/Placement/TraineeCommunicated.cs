/*
 * Logs one communication with a trainee: the date it happened, the time it was recorded, a note,
 * and its TraineeTraceCategory.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Placement
{
    public class TraineeCommunicated:BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public int TraineeTraceCategoryId { get; set; }
        public virtual TraineeTraceCategory TraineeTraceCategory { get; set; }
        public DateTime CommunicationDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Note { get; set; }
    }
}
