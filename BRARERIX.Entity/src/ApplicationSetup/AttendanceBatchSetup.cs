/*
 * Joins one Batch to one AttendanceSetup by their ids, with a navigation to each and the flag
 * IsCurrentShift.
 */
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.ApplicationSetup
{
    public class AttendanceBatchSetup : BaseEntity<int>
    {
        public int BatchId { get; set; }
        public virtual Batch Batch { get; set; }
        public int AttendanceSetupId { get; set; }
        public virtual AttendanceSetup AttendanceSetup { get; set; }
        public bool IsCurrentShift { get; set; }
    }
}
