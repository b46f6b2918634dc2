namespace BRARERIX.Entity.Transaction.Attendance
{
    /// <summary>
    /// The status codes stored as int in DailyAttendance.AttendanceStatus and
    /// FacultyAttendance.AttendanceStatus: 0 on time, 1 absent, 5 late (in after the grace time),
    /// 6 incomplete (grace+leave: the worked time is short of the minimum).
    /// </summary>
    public enum AttendanceStatus
    {
        Present = 0,
        Absent = 1,
        Late = 5,
        Incomplete = 6
    }
}
