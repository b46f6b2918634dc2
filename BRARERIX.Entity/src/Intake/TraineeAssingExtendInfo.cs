/*
 * Holds details shared by a set of trainee assignments: round, IDB registration number, course
 * type and the reporting, class start and distribution dates.
 */
using System;
using System.Collections.Generic;

namespace BRARERIX.Entity.Intake
{
    public class TraineeAssingExtendInfo :BaseEntity<int>
    {
        public int RoundId { get; set; }
        public string IdbRegNumber { get; set; }
        public int CourseType { get; set; }
        public DateTime ReportingDate { get; set; }
        public DateTime ClassStartDate { get; set; }
        public DateTime DistributionDate { get; set; }
        public virtual ICollection<TraineeAssign> TraineeAssigns { get; set; }
    }
}
