
namespace BRARERIX.Entity.ApplicationSetup
{
    /// <summary>
    /// A shift and the rule its attendance is judged by; a batch takes it through
    /// AttendanceBatchSetup.
    /// </summary>
    public class AttendanceSetup : BaseEntity<int>
    {
        /// <summary>
        /// Shift start and end as "HH:mm" strings, for example "09:00" and "13:00".
        /// </summary>
        public string ShiftInTime { get; set; }
        public string ShiftOutTime { get; set; }
        /// <summary>
        /// Minutes after the shift start that an in-punch still counts as on time.
        /// </summary>
        public int GraceTime { get; set; }
        public int AttendanceCalculationMethodId { get; set; }
        /// <summary>
        /// When set, the minutes between the in- and out-punch must exceed MinimumTime.
        /// </summary>
        public bool CalculateTime { get; set; }
        public int? MinimumTime { get; set; }
    }
}
