/*
 * Has the same flat shape as LastClass but an int key; ActualDate may be null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace BRARERIX.Entity.Schedule
{
    public class NextClassSchedule : BaseEntity<int>
    { 
        public int BatchId { get; set; }
        public string BatchNo { get; set; }
        public int CourseScheduleId { get; set; }
        public DateTime? ActualDate { get; set; }
    }
}
