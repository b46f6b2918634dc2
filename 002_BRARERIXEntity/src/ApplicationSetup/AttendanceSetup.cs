
namespace BRARERIX.Entity.ApplicationSetup
{
    public class AttendanceSetup : BaseEntity<int>
    {
        /// <summary>
        /// Shift start and end as "HH:mm"; GraceTime and MinimumTime are minutes. CalculateTime
        /// makes the calculation method also weigh the minutes between the in and out punches.
        /// </summary>
        public string ShiftInTime { get; set; }
        public string ShiftOutTime { get; set; }
        public int GraceTime { get; set; }
        public int AttendanceCalculationMethodId { get; set; }
        public bool CalculateTime { get; set; }
        public int? MinimumTime { get; set; }
    }
}
