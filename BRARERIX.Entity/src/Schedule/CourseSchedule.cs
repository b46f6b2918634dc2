/*
 * Describes one planned module session of a round course on a given date, with its competency
 * unit, elements and coverage text, and the classes that batches hold against it.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Schedule
{
    public class CourseSchedule : BaseEntity<int>
    {
        public int RoundCourseId { get; set; }
        public virtual RoundCourse RoundCourse { get; set; }

        public int ModuleId { get; set; }
        public virtual Module Module { get; set; }

        public string CompetencyUnit { get; set; }
        public string Elements { get; set; }
        public string Coverage { get; set; }
        public DateTime ScheduleDate { get; set; }

        public virtual ICollection<ClassSchedule> ClassSchedules { get; set; }

        /// <summary>
        /// IsNotScheduleClass is excluded from the database mapping, so it is false on every loaded
        /// row until code sets it.
        /// </summary>
        [NotMapped]
        public bool IsNotScheduleClass { get; set; }

        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
    }
}
