/*
 * Builds and reads faculty attendance for class sessions. The read methods filter the kept rows of
 * FacultyAttendances by faculty, module, batch, class ids or schedule date. The raw methods return
 * punch rows from the raw attendance repository. CalculateFacultyAttendance works on one batch and
 * one date: it pairs every faculty of the batch with every class scheduled that day and marks an
 * earlier row for the same pair as deleted. It then takes the in and out times from that faculty's
 * raw punch and rates the row with CalculateStatus against the faculty's shift. The new rows are
 * returned, not inserted, so storing them is left to the caller.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data;
using BRARERIX.Data;
using BRARERIX.Entity;
using System.Data.Entity;
using BRARERIX.Entity.Transaction.Attendance;
using System.Data.SqlClient;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Service.RoundReference;

namespace BRARERIX.Service.Transaction.Attendance
{
    /// <summary>
    /// Service over the faculty attendance table; the repositories passed in give it the punches,
    /// batch faculty, course schedules and class schedules it reads while calculating.
    /// </summary>
    public class FacultyAttendanceService : RepositoryService<FacultyAttendance>, IFacultyAttendanceService
    {
        public IRepository<RawAttendance> rawAttendanceRepository;
        public IRepository<BatchFaculty> batchFacultyRepository;
        public IRepository<CourseSchedule> CourseScheduleRepository;
        public IRepository<ClassSchedule> ClassScheduleRepository;
        public IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository;
        public FacultyAttendanceService(IDbContext context, IRepository<RawAttendance> rawAttendanceRepository, IRepository<BatchFaculty> batchFacultyRepository, IRepository<CourseSchedule> CourseScheduleRepository, IRepository<ClassSchedule> ClassScheduleRepository, IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository)
            : base(context)
        {
            this.rawAttendanceRepository = rawAttendanceRepository;
            this.batchFacultyRepository = batchFacultyRepository;
            this.CourseScheduleRepository = CourseScheduleRepository;
            this.ClassScheduleRepository = ClassScheduleRepository;
            this.attendanceBatchSetupRepository = attendanceBatchSetupRepository;
        }

        /// <summary>
        /// Kept (not deleted) rows, with the batch faculty and the class loaded.
        /// </summary>
        private IQueryable<FacultyAttendance> FacultyAttendances()
        {
            return Table.Include(x => x.BatchFaculty)
                        .Include(x => x.BatchFaculty.Faculty)
                        .Include(x => x.ClassSchedule)
                        .Include(x => x.ClassSchedule.CourseSchedule)
                        .Where(x => !x.Deleted);
        }

        /// <summary>
        /// Every row of one faculty member (the faculty's trainee id), in all of his or her batches.
        /// </summary>
        public List<FacultyAttendance> GetFacultyAttendance(int facultyId)
        {
            return FacultyAttendances().Where(x => x.BatchFaculty.FacultyId == facultyId).OrderBy(x => x.ClassSchedule.CourseSchedule.ScheduleDate).ToList();
        }

        /// <summary>
        /// Rows of one module's classes on the date; a null batch id leaves the batch unfiltered,
        /// and the date must equal ScheduleDate exactly, time part included.
        /// </summary>
        public List<FacultyAttendance> GetFacultyAttendance(int moduleId, int? batchId, DateTime attendanceDate)
        {
            return FacultyAttendances().Where(x => x.BatchFaculty.ModuleId == moduleId && (batchId == null || x.BatchFaculty.BatchId == batchId) && x.ClassSchedule.CourseSchedule.ScheduleDate == attendanceDate).ToList();
        }

        /// <summary>
        /// The rows of the classes scheduled on the date, as CalculateFacultyAttendance picks them;
        /// a null batch id gives the rows of every batch.
        /// </summary>
        public List<FacultyAttendance> GetFacultyAttendance(int? batchId, DateTime attendanceDate)
        {
            return FacultyAttendances().Where(x => (batchId == null || x.BatchFaculty.BatchId == batchId) && x.ClassSchedule.CourseSchedule.ScheduleDate == attendanceDate).ToList();
        }

        public List<FacultyAttendance> GetFacultyAttendance(HashSet<long> ClassScheduleIds, DateTime attendanceDate)
        {
            // Rows must match both a listed class id and the date, so an id whose class falls on
            // another date adds nothing; an empty set gives an empty list.
            List<long> classScheduleIds = ClassScheduleIds.ToList();
            return FacultyAttendances().Where(x => classScheduleIds.Contains(x.ClassScheduleId) && x.ClassSchedule.CourseSchedule.ScheduleDate == attendanceDate).ToList();
        }

        /// <summary>
        /// The faculty's punches (RawAttendance.FacultyId) on the given dates, oldest first.
        /// </summary>
        public List<RawAttendance> GetFacultyRawAttendance(int facultyId, DateTime[] attendanceDate)
        {
            // AttendanceDate is matched by exact equality, so each given DateTime must carry the
            // same time part as the stored punch; an empty array gives an empty list.
            return rawAttendanceRepository.Table.Where(x => x.FacultyId == facultyId && attendanceDate.Contains(x.AttendanceDate)).OrderBy(x => x.AttendanceDate).ToList();
        }

        /// <summary>
        /// Single-date form of the array overload above, with the same exact-match rule.
        /// </summary>
        public List<RawAttendance> GetFacultyRawAttendance(int facultyId, DateTime attendanceDate)
        {
            return GetFacultyRawAttendance(facultyId, new[] { attendanceDate });
        }

        /// <summary>
        /// Returns one unsaved row per batch faculty and class of the batch on the date, so a batch
        /// with 3 faculty and 2 classes that day gives 6 rows; with no faculty or no classes the
        /// list is empty.
        /// </summary>
        public List<FacultyAttendance> CalculateFacultyAttendance(DateTime date, int batchId, List<BatchFacultyAttendance> batchFacultyAttendances)
        {
            // Punches of this batch whose AttendanceDate equals the date exactly; the per-pair
            // punch lookup in the loop searches only this list.
            List<RawAttendance> rawAttendances = rawAttendanceRepository.Table.Where(x => x.AttendanceDate == date && x.BatchId == batchId).ToList();
            var processedRaw=(from rawAttendance in rawAttendances
                               select new { rawAttendance.Id, rawAttendance.TraineeNo, rawAttendance.Name,rawAttendance.FacultyId, rawAttendance.classScheduleId, rawAttendance.InTime, rawAttendance.OutTime ,rawAttendance.GraceInTime,rawAttendance.DateOnly, AttendanceDate = rawAttendance.AttendanceDate, }).GroupBy(x => new { x.Id,x.TraineeNo, x.Name,x.FacultyId, x.classScheduleId, x.InTime, x.OutTime,x.GraceInTime, x.DateOnly }, (key, attendances) => new
                               {
                                   key.Id,
                                   key.TraineeNo,
                                   key.Name,
                                   key.FacultyId,
                                   key.classScheduleId,
                                   key.DateOnly,
                                   inTime = attendances.Where(x => x.AttendanceDate <= (new DateTime(x.AttendanceDate.Year,x.AttendanceDate.Month,x.AttendanceDate.Day, key.InTime.Value.Hour,key.InTime.Value.Minute,0)).AddHours(1)).Max(ax => (DateTime?)ax.AttendanceDate),
                                   outTime = attendances.Where(x => x.AttendanceDate <= (new DateTime(x.AttendanceDate.Year, x.AttendanceDate.Month, x.AttendanceDate.Day, Convert.ToInt32(key.OutTime.Split(':')[0]), Convert.ToInt32(key.OutTime.Split(':')[1]), 0)).AddHours(1)).Max(ax => (DateTime?)ax.AttendanceDate),
                               }).Select(x=>new{x.Id,x.TraineeNo,x.Name,x.FacultyId,x.classScheduleId,x.inTime ,x.outTime});

            List<FacultyAttendance> faculties = processedRaw.Select(x => new FacultyAttendance { ClassScheduleId = x.classScheduleId,  AttendenceEntryTime = x.inTime, AttendaceOutTime = x.outTime,BatchFacultyId = x.Id, BatchFaculty = new BatchFaculty { Faculty = new Trainee {TraineeNo=x.TraineeNo, Name = x.Name, Id = x.FacultyId } }, AttendanceStatus = (int)AttendanceStatus.Present}).ToList();

            // Faculty and shift are loaded with each batch faculty because the loop reads the
            // trainee number and the shift's start, end, grace and name.
            List<BatchFaculty> batchFacultys = batchFacultyRepository.Table.Include(x => x.Faculty).Include(x => x.BatchFacultyShift).Include(x => x.Faculty.ApplicationUser).Where(x => x.BatchId == batchId).ToList();


            List<CourseSchedule> courseSchedules = CourseScheduleRepository.Table.Where(x => x.ScheduleDate == date).ToList();

            // Only this batch's classes whose course schedule falls on the date are paired with
            // faculty.
            List<ClassSchedule> ClassSchedules = ClassScheduleRepository.Table.Where(x => x.BatchId == batchId && x.CourseSchedule.ScheduleDate == date).ToList();



            List<FacultyAttendance> facultyAttendances = new List<FacultyAttendance>();



            foreach (var item in batchFacultys)
            {
                // Earlier rows of this faculty in this batch are read without the Deleted filter,
                // so rows already soft-deleted are loaded too.
                List<FacultyAttendance> oldfacultyAttendances = this.context.Table<FacultyAttendance>().Where(x => x.BatchFaculty.BatchId == item.BatchId && x.BatchFaculty.Faculty.Id == item.FacultyId).ToList();

                foreach (var cs in ClassSchedules)
                {
                    // Only the first earlier row for this faculty and class is taken; if more than
                    // one exists, the others stay as they are.
                    FacultyAttendance oldfacultyAttendance = oldfacultyAttendances.Where(x => x.BatchFacultyId == item.Id && x.ClassScheduleId == cs.Id).FirstOrDefault();
                    if (oldfacultyAttendance != null)
                    {
                        // The superseded row is marked deleted and passed to Update before its
                        // replacement is built, so a recalculation replaces the pair's row rather
                        // than adding a second kept one.
                        oldfacultyAttendance.Deleted = true;
                        Update(oldfacultyAttendance);

                    }
                    FacultyAttendance facultyAttendance = new FacultyAttendance();
                    // AttendanceStatus starts as Present on every row; the shift-based result goes
                    // into Status instead.
                    facultyAttendance.AttendanceStatus = (int)AttendanceStatus.Present;
                    facultyAttendance.BatchFacultyId = item.Id;
                    facultyAttendance.ClassScheduleId = cs.Id;
                    // The punch is the first one matching the batch, the course schedule, the
                    // weekday value and the faculty's trainee number; cs.Day must have a value or
                    // .Value throws.
                    RawAttendance punch = rawAttendances.FirstOrDefault(x => x.BatchId == item.BatchId && x.ClassSchedule.CourseSchedule.Id == cs.CourseScheduleId && x.ClassSchedule.Day.Value == cs.Day.Value && x.TraineeNo == item.Faculty.TraineeNo);
                    // OutTime is "HH:mm" text placed on the calculation date: "17:30" gives that
                    // date at 17:30:00. No punch or no OutTime leaves it null.
                    facultyAttendance.AttendaceOutTime = punch != null && punch.OutTime != null ? new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(punch.OutTime.Split(':')[0]), Convert.ToInt32(punch.OutTime.Split(':')[1]), 0) : (DateTime?)null;
                    facultyAttendance.AttendenceEntryTime = punch != null ? punch.InTime : null;
                    // Without a shift, Status is not set and keeps its default, and Shift below
                    // becomes an empty string.
                    if (item.BatchFacultyShift != null)
                    {
                        facultyAttendance.Status = CalculateStatus(item.BatchFacultyShift.StartTime, item.BatchFacultyShift.EndTime, (int)(item.BatchFacultyShift.GraceTime ?? 0), facultyAttendance.AttendenceEntryTime, facultyAttendance.AttendaceOutTime);
                    }
                    facultyAttendance.Shift = item.BatchFacultyShift == null ? "" : item.BatchFacultyShift.Shift;
                    facultyAttendances.Add(facultyAttendance);
                }
            }


            return facultyAttendances;
        }


        /// <summary>
        /// Rates one row against a shift given as "HH:mm" start and end texts and a grace in
        /// minutes, returning an AttendanceStatus value as an int; a missing arrival is Absent.
        /// </summary>
        private int CalculateStatus(string shiftInTime, string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            if (inTime == null)
            {
                return (int)AttendanceStatus.Absent;
            }

            // Latest on-time arrival is the shift start on the arrival day at second 1 plus the
            // grace. Start "09:00" with grace 10 gives 09:10:01, so an arrival at 09:10:00 still
            // counts.
            var inTimeGrace = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 01).AddMinutes(graceTime);
            // The shift end is set on the arrival day, not on the calculation date.
            var outTimeGrace = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]), 00);

            // Before the shift has ended on the arrival day, only the arrival counts; once it has
            // ended, the departure must be at or after the end too. With shift 09:00–17:00, grace
            // 15, in 09:12 and out 16:55, a check at noon that day gives Present and a check the
            // next day gives Absent.
            if (DateTime.Now > outTimeGrace)
            {
                return inTime != null && outTime != null ? (inTime < inTimeGrace && outTime >= outTimeGrace) ? (int)AttendanceStatus.Present : (int)AttendanceStatus.Absent : (int)AttendanceStatus.Absent;

            }
            else
            {
                return inTime == null ? (int)AttendanceStatus.Absent : inTime < inTimeGrace ? (int)AttendanceStatus.Present : (int)AttendanceStatus.Absent;

            }


        }
    }
}
