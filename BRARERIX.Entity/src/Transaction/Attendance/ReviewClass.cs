/*
 * Notes a review class for a batch on a date, with the exam type and note as free text and
 * separate Deleted and DeleteDate fields.
 */
using System;
using BRARERIX.Entity.RoundReference;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Transaction.Attendance
{
    public class ReviewClass : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public DateTime ClassDate { get; set; }
        public string ExamType { get; set; }
        public string Note { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
