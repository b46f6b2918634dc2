namespace BRARERIX.Entity.Transaction.Attendance
{
    /// <summary>
    /// Type of the list FacultyAttendanceService.CalculateFacultyAttendance takes; the method reads
    /// nothing from it.
    /// </summary>
    public class BatchFacultyAttendance
    {
    }
}
