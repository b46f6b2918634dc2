/*
 * A flat row naming a batch by id and number, a course schedule id and an optional date, with no
 * navigation properties and a long key.
 */
using System;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.ApplicationSetup;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Schedule
{
    public class LastClass : BaseEntity<long>
    {
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public int CourseScheduleId { get; set; }
        public DateTime? ActualDate { get; set; }
    }
}
