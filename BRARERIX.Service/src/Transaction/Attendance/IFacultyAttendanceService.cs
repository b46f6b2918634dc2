/*
 * Faculty attendance service that inherits its basic persistence from IRepository and adds lookup
 * overloads by faculty, module, batch or class schedules, raw attendance reads and a calculation
 * step.
 */
namespace BRARERIX.Service.Transaction.Attendance
{
    using System;
    using System.Collections.Generic;
    using BRARERIX.Entity;
    using BRARERIX.Entity.ApplicationSetup;
    using BRARERIX.Entity.Transaction.Attendance;

    public interface IFacultyAttendanceService : IRepository<FacultyAttendance>
	{
        List<FacultyAttendance> GetFacultyAttendance(int facultyId);
        /// <summary>
        /// batchId is nullable in this and the next overload, so a null batch can be passed with
        /// the date.
        /// </summary>
        List<FacultyAttendance> GetFacultyAttendance(int moduleId, int? batchId, DateTime attendanceDate);
        List<FacultyAttendance> GetFacultyAttendance(int? batchId, DateTime attendanceDate);
        /// <summary>
        /// Takes a HashSet of long class schedule ids, giving the implementation fast membership
        /// checks.
        /// </summary>
        List<FacultyAttendance> GetFacultyAttendance(HashSet<long> ClassScheduleIds, DateTime attendanceDate);
        /// <summary>
        /// Raw attendance can be fetched for an array of dates or, by the next overload, for one
        /// date.
        /// </summary>
        List<RawAttendance> GetFacultyRawAttendance(int facultyId, DateTime[] attendanceDate);
        List<RawAttendance> GetFacultyRawAttendance(int facultyId, DateTime attendanceDate);
        /// <summary>
        /// Takes per-batch faculty attendance input for one date and batch and returns computed
        /// FacultyAttendance rows.
        /// </summary>
        List<FacultyAttendance> CalculateFacultyAttendance(DateTime date, int batchId, List<BatchFacultyAttendance> batchFacultyAttendances);
    }
}
