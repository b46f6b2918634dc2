/*
 * Mirrors ClassSchedule's columns, but with plain non-virtual navigations, a List of attendance,
 * and three tallies. Present, Incomplete and FacultiPresent are ordinary ints that nothing here
 * computes from DailyAttendances, so whoever fills the object must set them.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Entity.Schedule
{
    public class ClassScheduleProcess : BaseEntity<long>
    {
        public int BatchId { get; set; }
        public Batch Batch { get; set; }

        public int CourseScheduleId { get; set; }
        public CourseSchedule CourseSchedule { get; set; }
        public DateTime? AcutalDateByTsp { get; set; }
        public DateTime? ActualDate { get; set; }

        public int? AttendanceBatchSetupId { get; set; }
        public AttendanceBatchSetup AttendanceBatchSetup { get; set; }
        
        

       
        /// <summary>
        /// This is a List rather than an ICollection, and it stays null until assigned.
        /// </summary>
        public List<DailyAttendance> DailyAttendances { get; set; }

        public int Present { get; set; }
        public int Incomplete { get; set; }
        public int FacultiPresent { get; set; }
        public bool Deleted { get; set; }
        public DateTime? DeleteDate { get; set; }
        public bool TopicCompleted { get; set; }
    }
}
