/*
 * Defines a course module by number and name, with a Deleted flag and an optional DeleteDate, and
 * lists the schedules, batch-faculty assignments and round-course links that use it.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Schedule;

namespace BRARERIX.Entity.RoundReference
{
    public class Module : BaseEntity<int>
    {
        public string ModuleNo { get; set; }
        public string ModuleName { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public virtual ICollection<CourseSchedule> CourseSchedules { get; set; }
        public virtual ICollection<BatchFaculty> BatchFaculties { get; set; }
        public virtual ICollection<RoundCourseModule> RoundCourseModules { get; set; }
    }
}
