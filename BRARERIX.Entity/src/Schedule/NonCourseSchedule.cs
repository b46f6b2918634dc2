/*
 * A dated entry on a round course's calendar that carries only a note and no module; Deleted and
 * DeleteDate are set independently.
 */
using System;
using BRARERIX.Entity.RoundReference;
using System.ComponentModel.DataAnnotations;

namespace BRARERIX.Entity.Schedule
{
    public class NonCourseSchedule : BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }

       
        public string Note { get; set; }
        public DateTime ScheduleDate { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
