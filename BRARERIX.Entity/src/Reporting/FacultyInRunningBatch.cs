/*
 * Carries one report row per faculty member, batch and course in a round, with names, course type,
 * module, and class totals.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Reporting
{
    /// <summary>
    /// NotMapped gives this class no table of its own.
    /// </summary>
    [NotMapped]
    public class FacultyInRunningBatch : BaseEntity<int>
    {
        public int RoundId { get; set; }
        public int BatchId { get; set; }
        public int Module { get; set; }
        public int CourseId { get; set; }
        public string CourseName { get; set; }
        public string ShortName { get; set; }
        public string BatchName { get; set; }
        public int CourseType { get; set; }
        public int FacultyId { get; set; }
        public string FacultyName { get; set; }
        /// <summary>
        /// Batch dates are nullable, so a row can have no start or end date.
        /// </summary>
        public DateTime? BatchStartDate { get; set; }
        public DateTime? BatchEndDate { get; set; }
        public int TotalClass { get; set; }
        public int CompletedClass { get; set; }
        public int ClassCount { get; set; }

    }
}
