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

        public List<FacultyAttendance> CalculateFacultyAttendance(DateTime date, int batchId, List<BatchFacultyAttendance> batchFacultyAttendances)
        {
            List<RawAttendance> rawAttendances = rawAttendanceRepository.Table.Where(x => x.AttendanceDate == date && x.BatchId == batchId).ToList();
            var _processedraw=(from _facultyAttendances in rawAttendances
                               select new { _facultyAttendances.Id, _facultyAttendances.TraineeNo, _facultyAttendances.Name,_facultyAttendances.FacultyId, _facultyAttendances.classScheduleId, _facultyAttendances.InTime, _facultyAttendances.OutTime ,_facultyAttendances.GraceInTime,_facultyAttendances.DateOnly, AttendanceDate = _facultyAttendances.AttendanceDate, }).GroupBy(x => new { x.Id,x.TraineeNo, x.Name,x.FacultyId, x.classScheduleId, x.InTime, x.OutTime,x.GraceInTime, x.DateOnly }, (key, attendances) => new
                               {
                                   key.Id,
                                   key.TraineeNo,
                                   key.Name,
                                   key.FacultyId,
                                   key.classScheduleId,
                                   key.DateOnly,
                                   inTime = attendances.Where(x => x.AttendanceDate <= (new DateTime(x.AttendanceDate.Year,x.AttendanceDate.Month,x.AttendanceDate.Day, Convert.ToInt32(key.InTime.Split(':')[0]),Convert.ToInt32(key.InTime.Split(':')[1]),0)).AddHours(1)).Max(ax => (DateTime?)ax.AttendanceDate),
                                   outTime = attendances.Where(x => x.AttendanceDate <= (new DateTime(x.AttendanceDate.Year, x.AttendanceDate.Month, x.AttendanceDate.Day, Convert.ToInt32(key.OutTime.Split(':')[0]), Convert.ToInt32(key.OutTime.Split(':')[1]), 0)).AddHours(1)).Max(ax => (DateTime?)ax.AttendanceDate),
                               }).Select(x=>new{x.Id,x.TraineeNo,x.Name,x.FacultyId,x.classScheduleId,x.inTime ,x.outTime});

            List<FacultyAttendance> faculties = _processedraw.Select(x => new FacultyAttendance { ClassScheduleId = x.classScheduleId,  AttendenceEntryTime = (x.inTime), AttendaceOutTime = x.outTime,BatchFacultyId = x.Id, BatchFaculty = new BatchFaculty { Faculty = new Trainee {TraineeNo=x.TraineeNo, Name = x.Name, Id = x.FacultyId } }, AttendanceStatus = 0}).ToList();

            List<BatchFaculty> batchFacultys = batchFacultyRepository.Table.Include(x => x.Faculty).Include(x => x.BatchFacultyShift).Include(x => x.Faculty.ApplicationUser).Where(x => x.BatchId == batchId).ToList();


            List<CourseSchedule> courseSchedules = CourseScheduleRepository.Table.Where(x => x.ScheduleDate == date).ToList();

            List<ClassSchedule> ClassSchedules = ClassScheduleRepository.Table.Where(x => x.CourseSchedule.ScheduleDate == date).ToList();



            List<FacultyAttendance> facultyAttendances = new List<FacultyAttendance>();



            foreach (var item in batchFacultys)
            {
                List<FacultyAttendance> oldfacultyAttendances = this.context.Table<FacultyAttendance>().Where(x => x.BatchFaculty.BatchId == item.BatchId && x.BatchFaculty.Faculty.Id == item.FacultyId).ToList();

                foreach (var cs in ClassSchedules)
                {
                    FacultyAttendance oldfacultyAttendance = oldfacultyAttendances.Where(x => x.BatchFacultyId == item.Id && x.ClassScheduleId == cs.Id).FirstOrDefault();
                    if (oldfacultyAttendance != null)
                    {
                        oldfacultyAttendance.Deleted = true;
                        Update(oldfacultyAttendance);

                    }
                    FacultyAttendance facultyAttendance = new FacultyAttendance();
                    facultyAttendance.AttendanceStatus = (int)AttendaceStatus.Present;
                    facultyAttendance.BatchFacultyId = item.Id;
                    facultyAttendance.ClassScheduleId = cs.Id;
                    facultyAttendance.AttendaceOutTime = null;
                    facultyAttendance.AttendenceEntryTime = rawAttendances.FirstOrDefault(x => x.BatchId == item.BatchId && x.ClassSchedule.CourseSchedule.Id == cs.CourseScheduleId && x.ClassSchedule.Day.Value == cs.Day.Value && x.TraineeNo == item.Faculty.FacultyId) != null ? rawAttendances.FirstOrDefault(x => x.BatchId == item.BatchId && x.ClassSchedule.CourseSchedule.Id == cs.CourseScheduleId && x.ClassSchedule.Day.Value == cs.Day.Value && x.TraineeNo == item.Faculty.FacultyId).InTime : null;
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


        private int CalculateStatus(string shiftInTime, string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            if (inTime == null)
            {
                return (int)AttendaceStatus.Absent;
            }

            var temp = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 01).AddMinutes(Convert.ToInt32(graceTime));
            var temp1 = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]), 00);

            if (DateTime.Now > temp1)
            {
                return inTime != null && outTime != null ? (inTime < temp && outTime >= temp1) ? (int)AttendaceStatus.Present : (int)AttendaceStatus.Absent : (int)AttendaceStatus.Absent;

            }
            else
            {
                return inTime == null ? (int)AttendaceStatus.Absent : inTime < temp ? (int)AttendaceStatus.Present : (int)AttendaceStatus.Absent;

            }


        }
    }
}
