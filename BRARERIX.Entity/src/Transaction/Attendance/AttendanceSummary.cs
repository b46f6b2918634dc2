/*
 * Plain totals for a round and course type: hours, batches and trainees as ints, and the course
 * fee as a decimal.
 */
namespace BRARERIX.Entity.Transaction.Attendance
{
    public class AttendanceSummary
    {
        public int RoundId { get; set; }
        public int TotalHours { get; set; }
        public int CourseType { get; set; }
        public int TotalBatches { get; set; }
        public int TotalTrainees { get; set; }
        public decimal TotalCourseFee { get; set; }
    }
}
