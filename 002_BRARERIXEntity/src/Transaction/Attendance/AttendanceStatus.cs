namespace BRARERIX.Entity.Transaction.Attendance
{
    /// <summary>
    /// Status of one attendance row, kept as an int in DailyAttendance.AttendanceStatus and
    /// FacultyAttendance.AttendanceStatus/Status. The values are the codes the daily attendance
    /// rules store: 0 on time, 1 absent, 5 grace (late), 6 grace+leave (short of the minimum time).
    /// </summary>
    public enum AttendanceStatus
    {
        Present = 0,
        Absent = 1,
        Late = 5,
        Incomplete = 6
    }
}
