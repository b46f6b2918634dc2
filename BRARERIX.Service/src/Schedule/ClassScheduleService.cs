/*
 * Serves class schedules of training batches. It offers plain create, read, update and delete
 * through the schedule repository, and eager-loading queries that leave out soft-deleted rows.
 * Search also narrows results to the current user's training service providers. Other queries
 * build reports: the last held class per batch, the next unheld topic per running batch, and
 * classes waiting for approval. For each pending class, trainee attendance is worked out from raw
 * punches through CalculateStatus and CalculateRemarks. The list of attendance calculation methods
 * is read once into the cache manager under a fixed key, and every status calculation reads it
 * from there.
 */
using System;
using BRARERIX.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using MvcMembership;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Common;
using System.Collections;
using BRARERIX.Entity.Transaction;
using System.Data.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using System.Web;
using BRARERIX.Entity.Caching;

namespace BRARERIX.Service.Schedule
{
    /// <summary>
    /// Holds no state of its own beyond the injected dependencies, so each call reads the
    /// repositories afresh, apart from the cached calculation methods.
    /// </summary>
    public class ClassScheduleService : IClassScheduleService
    {
        private readonly IRepository<ClassSchedule> classScheduleRepository;
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<CourseSchedule> courseScheduleRepository;
        private readonly IRepository<TraineeBatch> traineeBatchRepository;
        private readonly IRepository<Trainee> traineeRepository;
        private readonly IRepository<RawAttendance> rawAttendanceRepository;
        private readonly IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository;
        private readonly IRepository<AttendanceSetup> attendanceSetupRepository;
        private readonly IRepository<ClassTimeAssign> classTimeAssignRepository;
        private readonly IRepository<TraineeWithdrawl> traineeWithdrawlRepository;
        /// <summary>
        /// Used only by Search, to turn the signed-in user name into the provider key that links
        /// the user to training service providers.
        /// </summary>
        private readonly MvcMembership.IUserService userService;
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Supplies the user-to-provider rows that Search uses to limit a TSP user to their own
        /// batches.
        /// </summary>
        private readonly IUserTrainingServiceProviderService userTrainingServiceProviderService;
        private IRepository<AttendanceCalculationMethod> attendanceCalculationMethodRepository;

        /// <summary>
        /// Cache key for the full calculation method list. While this entry stays in the cache,
        /// rows added to the table later are not seen by CalculateStatus.
        /// </summary>
        private const string ATTENDANCE_CALCULATION_METHOD_ALL_KEY = "AttendanceCalculationMethod";
        /// <summary>
        /// Stores each dependency as given. None is checked for null here, so a missing one fails
        /// only when the method that uses it runs.
        /// </summary>
        public ClassScheduleService(IRepository<ClassSchedule> classScheduleRepository,
                                IRepository<Batch> batchRepository,
                                IRepository<CourseSchedule> courseScheduleRepository,
                                IRepository<TraineeBatch> traineeBatchRepository,
                                IRepository<RawAttendance> rawAttendanceRepository,
                                IRepository<Trainee> traineeRepository,
                                IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository,
                                IRepository<AttendanceSetup> attendanceSetupRepository,
                                IRepository<ClassTimeAssign> classTimeAssignRepository,
                                IRepository<TraineeWithdrawl> traineeWithdrawlRepository,
                                IUserService userService,
                                IUserTrainingServiceProviderService userTrainingServiceProviderService,
                                ICacheManager cacheManager,
                                IRepository<AttendanceCalculationMethod> attendanceCalculationMethodRepository)
        {
            this.classScheduleRepository = classScheduleRepository;
            this.courseScheduleRepository = courseScheduleRepository;
            this.batchRepository = batchRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.rawAttendanceRepository = rawAttendanceRepository;
            this.traineeRepository = traineeRepository;
            this.attendanceBatchSetupRepository = attendanceBatchSetupRepository;
            this.attendanceSetupRepository = attendanceSetupRepository;
            this.classTimeAssignRepository = classTimeAssignRepository;
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
            this._cacheManager = cacheManager;
            this.attendanceCalculationMethodRepository = attendanceCalculationMethodRepository;
        }

        /// <summary>
        /// Returns an AttendanceStatus as an int for one person on one day. The method row is
        /// looked up by id in the cached list and must exist, because its Name is read as soon as a
        /// punch is present. Times are "H:m" strings placed on inTime's calendar day. Output
        /// depends on the method's Name and IsTimeRequired, the CalculateTime flag and the current
        /// clock.
        /// </summary>
        private int CalculateStatus(int calculationMethod, bool CalculateTime, int? MinimumTime, int TotalTime,string shiftInTime,string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            var calculation = GetAllAttendanceCalculationMethod().Where(x => x.Id== calculationMethod).FirstOrDefault();
            // With no first punch the person is Absent under every method, before the shift
            // strings are even parsed.
            if (inTime == null)
                return (int)AttendanceStatus.Absent;

            // Seconds are set to 1, so the grace limit is one second past the whole minute.
            // Example: shift "09:00" and grace 15 give shiftStart 09:00:01 and lateTime 09:15:01.
            // An in time of 09:15:00 is on time, and 09:15:30 is late. A part that is not a number
            // makes Convert.ToInt32 throw.
            DateTime shiftStart = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 01);
            var lateTime = shiftStart.AddMinutes(graceTime);
            // Both shift ends take inTime's date, so a shift string that ends before its start
            // string yields an end earlier than the start on the same day.
            DateTime shiftEnd = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day,Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]),0);
            // "Any Time" with time required and CalculateTime set judges only total minutes. With
            // time required but CalculateTime off, control leaves this block and reaches the
            // general rule in the final else below.
            if (calculation.Name == "Any Time")
            {
                if (calculation.IsTimeRequired)
                {
                    if (CalculateTime)
                    {
                        if (inTime == null && outTime == null)
                            return (int)AttendanceStatus.Absent;
                        // The comparison is strict and lifted over a nullable minimum. With a
                        // minimum of 120, 121 minutes is Present and 120 is Incomplete. A null
                        // MinimumTime makes every person Incomplete.
                        if (TotalTime > MinimumTime)
                            return (int)AttendanceStatus.Present;
                        else
                            return (int)AttendanceStatus.Incomplete;

                    }
                }
                else
                    return (int)AttendanceStatus.Present;
            }
            // Any name other than "Required Both" goes to the final else, including "Any Time"
            // when it falls through.
            if (calculation.Name == "Required Both")
            {
                if (calculation.IsTimeRequired)
                {
                    // Uses the server's local clock. Until the shift has ended, the out punch is
                    // ignored, because the last punch so far is not yet the final one.
                    if (DateTime.Now > shiftEnd)
                    {
                        // Present or Late also needs out at or after shiftEnd and more than
                        // MinimumTime minutes. Fewer minutes than the minimum gives Incomplete.
                        // Anything else is Absent, such as leaving early with enough minutes, or
                        // exactly the minimum. A null MinimumTime leads every case to Absent.
                        if (CalculateTime)
                        {
                            if (inTime == null || outTime == null)
                                 return (int)AttendanceStatus.Absent;
                            else if (((DateTime)inTime <= lateTime) && ((DateTime)outTime >= shiftEnd) && TotalTime > MinimumTime)
                                return (int)AttendanceStatus.Present;
                            else if (((DateTime)inTime > lateTime) && ((DateTime)outTime >= shiftEnd) && TotalTime > MinimumTime)
                                return (int)AttendanceStatus.Late;
                            else if (TotalTime < MinimumTime)
                                return (int)AttendanceStatus.Incomplete;
                            else
                                return (int)AttendanceStatus.Absent;

                        }
                        else
                        {
                            // Same rule without the minutes check: the in time decides Present or
                            // Late once the person stayed until shiftEnd, otherwise Absent.
                            if (inTime == null || outTime == null)
                                return (int)AttendanceStatus.Absent;
                            else if (((DateTime)inTime <= lateTime) && ((DateTime)outTime >= shiftEnd))
                                return (int)AttendanceStatus.Present;
                            else if (((DateTime)inTime > lateTime) && ((DateTime)outTime >= shiftEnd))
                                return (int)AttendanceStatus.Late;
                            else
                                return (int)AttendanceStatus.Absent;

                        }
                    }
                    else
                    {
                        // Before the shift ends, only arrival counts. Example with lateTime
                        // 09:15:01: in at 09:10 is Present, and in at 09:40 is Late.
                        if (inTime == null)
                            return (int)AttendanceStatus.Absent;
                        else if ((DateTime)inTime <= lateTime)
                            return (int)AttendanceStatus.Present;
                        else if ((DateTime)inTime > lateTime)
                            return (int)AttendanceStatus.Late;
                        else
                            return (int)AttendanceStatus.Absent;

                    }
                }
                else
                    return (int)AttendanceStatus.Present;
            }
            else
            {
                // General rule for other method names: it is the same as "Required Both" with
                // CalculateTime off, split on whether the shift has ended.
                if (DateTime.Now > shiftEnd)
                {
                    if (inTime == null || outTime == null)
                        return (int)AttendanceStatus.Absent;
                    else if (((DateTime)inTime <= lateTime) && ((DateTime)outTime >= shiftEnd))
                        return (int)AttendanceStatus.Present;
                    else if (((DateTime)inTime > lateTime) && ((DateTime)outTime >= shiftEnd))
                        return (int)AttendanceStatus.Late;
                    else
                        return (int)AttendanceStatus.Absent;
                }
                else
                {
                    if (inTime == null)
                        return (int)AttendanceStatus.Absent;
                    else if ((DateTime)inTime <= lateTime)
                        return (int)AttendanceStatus.Present;
                    else if ((DateTime)inTime > lateTime)
                        return (int)AttendanceStatus.Late;
                    else
                        return (int)AttendanceStatus.Absent;
                }

            }
        }
        /// <summary>
        /// Gives "Late" when the first punch falls after the grace limit but not after the shift
        /// end. The shift end is built on outTime's date, so a non-null outTime is needed whenever
        /// inTime is set. Example: with shift 09:00 to 17:00 and grace 15, in at 09:20 gives
        /// "Late", while in at 17:05 or 09:10 gives null.
        /// </summary>
        private string CalculateRemarks( string shiftInTime, string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            if (inTime == null)
                return null;

            DateTime shiftStart = new DateTime(((DateTime)inTime).Year, ((DateTime)inTime).Month, ((DateTime)inTime).Day, Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 01);

            if (inTime > shiftStart.AddMinutes(graceTime) && inTime <= new DateTime(((DateTime)outTime).Year, ((DateTime)outTime).Month, ((DateTime)outTime).Day, Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]), 0))
            { 
                return "Late";
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// The factory runs only when the key is missing from the cache, so the table is read once
        /// per cache lifetime. CalculateStatus then filters the returned list in memory on every
        /// call.
        /// </summary>
        public List<AttendanceCalculationMethod> GetAllAttendanceCalculationMethod()
        {
            var query = attendanceCalculationMethodRepository.Table;
            return _cacheManager.Get(ATTENDANCE_CALCULATION_METHOD_ALL_KEY, () =>
            {
                return query.ToList<AttendanceCalculationMethod>();
            });
        }
        /// <summary>
        /// Deferred query: the includes load batch, round, attendance setup and course schedule
        /// with each row when enumerated. Soft-deleted rows are left out.
        /// </summary>
        public IQueryable<ClassSchedule> GetAll()
        {
            return classScheduleRepository.Table
                                        .Include(x => x.Batch)
                                        .Include(x => x.Batch.RoundCourse)
                                        .Include(x => x.Batch.RoundCourse.Round)
                                        .Include(x => x.AttendanceBatchSetup)
                                        .Include(x => x.AttendanceBatchSetup.AttendanceSetup)
                                        .Include(x => x.CourseSchedule)
                                        .Where(x => !x.Deleted);
        }

        /// <summary>
        /// An id of 0 returns null without touching the repository. Any other value, negative
        /// included, goes to the repository as is.
        /// </summary>
        public ClassSchedule GetById(long id)
        {
            if (id == 0)
                return null;

            return classScheduleRepository.GetById(id);

        }

        /// <summary>
        /// "ClassSchedule" is passed as the exception's parameter name. Saving is left to the
        /// repository's Insert.
        /// </summary>
        public void Insert(ClassSchedule model)
        {
            if (model == null)
                throw new ArgumentNullException("ClassSchedule");

            classScheduleRepository.Insert(model);

        }

        public void Update(ClassSchedule model)
        {
            if (model == null)
                throw new ArgumentNullException("ClassSchedule");
            classScheduleRepository.Update(model);
        }

        /// <summary>
        /// The queries in this class exclude rows by their Deleted flag, so what this removes from
        /// their results depends on what the repository's Delete does.
        /// </summary>
        public void Delete(ClassSchedule model)
        {
            if (model == null)
                throw new ArgumentNullException("ClassSchedule");

            classScheduleRepository.Delete(model);

        }
        /// <summary>
        /// Applies the caller's predicate, then the soft-delete filter, on a deferred query. It
        /// loads the batch's setup collection and the module, unlike GetAll, which loads one
        /// AttendanceBatchSetup.
        /// </summary>
        public IQueryable<ClassSchedule> Search(Expression<Func<ClassSchedule, bool>> predicate)
        {
            var classSchedules = classScheduleRepository.Table
                                                    .Include(x => x.Batch)
                                                    .Include(x => x.Batch.RoundCourse)
                                                    .Include(x => x.Batch.RoundCourse.Round)
                                                    .Include(x => x.Batch.AttendanceBatchSetups)
                                                    .Include(x => x.CourseSchedule)
                                                    .Include(x => x.CourseSchedule.Module)
                                                    .Where(predicate).Where(x => !x.Deleted);
            // Reads the user of the current HTTP request, so HttpContext.Current must be set and
            // this can't run outside a request. Anonymous and non-TSP users get the unfiltered
            // query.
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // Takes at most 100 matches from the first page. Only the first match is used, and
                // only for TSP users, who must therefore have at least one match or indexing
                // throws.
                var userList = userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();

                // For a TSP user this collects the ids of every non-deleted provider linked to the
                // user's provider key. The { 0 } list for other users is never used, because the
                // filter below runs only for TSP users.
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId).ToList() : new List<int> { 0 };

                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    // Keeps classes whose batch belongs to one of the user's providers. A TSP user
                    // linked to no provider gets an empty result.
                    return classSchedules.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId));
                }
            }
            return classSchedules;
        }
        /// <summary>
        /// Aggregation of held classes per batch runs in the database, and the results are mapped
        /// to LastClass in memory after ToList. Id, CourseScheduleId and date are separate maxima,
        /// so they can come from different rows. Example: class 10 on topic 5 held later and class
        /// 12 on topic 3 held earlier give Id 12, topic 5 and the later date.
        /// </summary>
        public IList<LastClass> GetLastScheduleClass()
        {
            return classScheduleRepository.Table.Where(x => !x.Deleted).Where(classSchedule => classSchedule.ActualDate != null)
                .GroupBy(classSchedule => new
                {
                    classSchedule.BatchId
                }).Select(batchClasses => new
                {
                    batchClasses.Key.BatchId,
                    Id = batchClasses.Max(x => x.Id),
                    CourseScheduleId = batchClasses.Max(x => x.CourseScheduleId),
                    maxScheduleDate = batchClasses.Max(x => x.ActualDate),
                }).ToList().Select(x => new LastClass
                {
                    Id = x.Id,
                    BatchId = x.BatchId,
                    CourseScheduleId = x.CourseScheduleId,
                    ActualDate = x.maxScheduleDate,
                }
                 ).ToList();


        }

        /// <summary>
        /// One row per running batch (no end date): the first topic of its round course, counted
        /// from the batch's ClassStartingNo as ClassTimeChange.CourseClassSchedule counts, that has
        /// no class yet. Id and CourseScheduleId are that topic's id and ActualDate its planned
        /// date. A batch whose topics are all held has no row.
        /// </summary>
        public IList<NextClassSchedule> GetNextSchedules()
        {
            // Running batches are those not deleted and with no end date. Three further list
            // queries load all the data the loop needs, so the loop itself sends no queries.
            var batches = batchRepository.Table.Where(x => !x.Deleted && x.BatchEndDate == null).ToList();
            var roundCourseIds = batches.Select(x => x.RoundCourseId).Distinct().ToList();
            var batchIds = batches.Select(x => x.Id).ToList();
            // Ordering by Id sets the topic order that ClassStartingNo counts through.
            var courseSchedules = courseScheduleRepository.Table.Where(x => !x.Deleted && roundCourseIds.Contains(x.RoundCourseId)).OrderBy(x => x.Id).ToList();
            // Any non-deleted class row marks a topic as taken for the batch, whether or not it
            // was approved.
            var heldClasses = classScheduleRepository.Table.Where(x => !x.Deleted && batchIds.Contains(x.BatchId)).Select(x => new { x.BatchId, x.CourseScheduleId }).ToList();

            var nextSchedules = new List<NextClassSchedule>();
            foreach (var batch in batches)
            {
                // ClassStartingNo 3 skips two topics and starts looking at the third. A value of 0
                // or 1 skips none. The search for an untaken topic then runs in memory against
                // every loaded class pair.
                var next = courseSchedules.Where(x => x.RoundCourseId == batch.RoundCourseId)
                    .Skip(batch.ClassStartingNo > 0 ? batch.ClassStartingNo - 1 : 0)
                    .FirstOrDefault(x => !heldClasses.Any(h => h.BatchId == batch.Id && h.CourseScheduleId == x.Id));
                if (next != null)
                {
                    nextSchedules.Add(new NextClassSchedule
                    {
                        Id = next.Id,
                        BatchId = batch.Id,
                        BatchNo = batch.BatchNo,
                        CourseScheduleId = next.Id,
                        ActualDate = next.ScheduleDate,
                    });
                }
            }
            return nextSchedules;
        }

        /// <summary>
        /// Classes the TSP has reported (AcutalDateByTsp) that wait for approval (no ActualDate),
        /// oldest first. Each carries its trainees' attendance worked out from that day's punches
        /// (first as in, last as out) against the class's shift, whose start and end an approved
        /// class time of the batch for that day replaces; the count of trainees present (on time
        /// or late) and incomplete; and the count of the module's faculty who punched that day.
        /// </summary>
        public List<ClassScheduleProcess> ApprovalPanding()
        {
            // Each listed class needs a course schedule and an attendance setup, because both are
            // dereferenced in the loop without a null check.
            var classSchedules = classScheduleRepository.Table
                                        .Include(x => x.Batch)
                                        .Include(x => x.CourseSchedule)
                                        .Include(x => x.AttendanceBatchSetup)
                                        .Include(x => x.AttendanceBatchSetup.AttendanceSetup)
                                        .Where(x => !x.Deleted && x.AcutalDateByTsp != null && x.ActualDate == null)
                                        .OrderBy(x => x.AcutalDateByTsp).ThenBy(x => x.Id).ToList();

            var processes = new List<ClassScheduleProcess>();
            foreach (var cs in classSchedules)
            {
                // The day runs from midnight up to, but not including, the next midnight, so
                // punches at any time of the class day are counted.
                DateTime classDate = cs.AcutalDateByTsp.Value.Date;
                DateTime nextDate = classDate.AddDays(1);
                int batchId = cs.BatchId;
                int moduleId = cs.CourseSchedule.ModuleId;
                var setup = cs.AttendanceBatchSetup.AttendanceSetup;
                // This runs once per pending class. ClassDate is matched by equality, so a stored
                // value with a time part won't match. With several approved rows for that day, an
                // arbitrary one is taken.
                var classTime = classTimeAssignRepository.Table.Where(x => x.BatchId == batchId && x.ClassDate == classDate && x.Approved && !x.Deleted).FirstOrDefault();
                string shiftInTime = classTime != null ? classTime.ClassStartTime : setup.ShiftInTime;
                string shiftOutTime = classTime != null ? classTime.ClassEndTime : setup.ShiftOutTime;

                // Every non-deleted trainee-batch row of the batch gets an attendance entry.
                var traineeBatches = traineeBatchRepository.Table.Include(x => x.Trainee).Where(x => x.BatchId == batchId && !x.Deleted).ToList();
                // Faculty are Trainee rows linked through BatchFaculties to this batch and this
                // class's module.
                var facultyIds = traineeRepository.Table.Where(x => x.BatchFaculties.Any(bf => bf.BatchId == batchId && bf.ModuleId == moduleId && !bf.Deleted)).Select(x => x.Id).ToList();
                // Trainee and faculty ids are merged so that a single query fetches every punch of
                // the day.
                var personIds = traineeBatches.Select(x => x.TraineeId).Concat(facultyIds).ToList();
                var punches = rawAttendanceRepository.Table.Where(x => personIds.Contains(x.TraineeId) && x.AttendanceDate >= classDate && x.AttendanceDate < nextDate).ToList();

                var dailyAttendances = traineeBatches.Select(tb =>
                {
                    var own = punches.Where(x => x.TraineeId == tb.TraineeId).ToList();
                    // Casting to nullable makes Min and Max return null for someone with no
                    // punches, instead of throwing on an empty list.
                    DateTime? inTime = own.Min(x => (DateTime?)x.AttendanceDate);
                    DateTime? outTime = own.Max(x => (DateTime?)x.AttendanceDate);
                    // Minutes are truncated. A single punch gives 0. Example: in at 09:05 and out
                    // at 12:50 give 225.
                    int totalTime = inTime == null ? 0 : (int)(outTime.Value - inTime.Value).TotalMinutes;
                    return new DailyAttendance
                    {
                        TraineeBatchId = tb.Id,
                        TraineeBatch = tb,
                        ClassScheduleId = cs.Id,
                        BatchNo = cs.Batch.BatchNo,
                        ClassDate = classDate,
                        AttendenceEntryTime = inTime,
                        AttendaceOutTime = outTime,
                        AttendanceStatus = CalculateStatus(setup.AttendanceCalculationMethodId, setup.CalculateTime, setup.MinimumTime, totalTime, shiftInTime, shiftOutTime, setup.GraceTime, inTime, outTime),
                        Remark = CalculateRemarks(shiftInTime, shiftOutTime, setup.GraceTime, inTime, outTime),
                        TotalMinute = totalTime,
                    };
                }).ToList();

                // Approval fields are copied from the schedule row. ActualDate is always null
                // here, because of the filter above.
                processes.Add(new ClassScheduleProcess
                {
                    Id = cs.Id,
                    BatchId = cs.BatchId,
                    Batch = cs.Batch,
                    CourseScheduleId = cs.CourseScheduleId,
                    CourseSchedule = cs.CourseSchedule,
                    AcutalDateByTsp = cs.AcutalDateByTsp,
                    ActualDate = cs.ActualDate,
                    AttendanceBatchSetupId = cs.AttendanceBatchSetupId,
                    AttendanceBatchSetup = cs.AttendanceBatchSetup,
                    DailyAttendances = dailyAttendances,
                    Present = dailyAttendances.Count(x => x.AttendanceStatus == (int)AttendanceStatus.Present || x.AttendanceStatus == (int)AttendanceStatus.Late),
                    Incomplete = dailyAttendances.Count(x => x.AttendanceStatus == (int)AttendanceStatus.Incomplete),
                    FacultiPresent = facultyIds.Count(id => punches.Any(x => x.TraineeId == id)),
                    Deleted = cs.Deleted,
                    DeleteDate = cs.DeleteDate,
                    TopicCompleted = cs.TopicCompleted,
                });
            }
            return processes;
        }

        /// <summary>
        /// Filters are combined with AND. A roundId or batchId of 0 or below skips that filter.
        /// </summary>
        public List<ClassSchedule> FindClassSchedule(int roundId, int batchId, DateTime? classDate)
        {
            var query = classScheduleRepository.Table.Where(x => !x.Deleted);

            if (roundId > 0)
            {
                query = query.Where(cs => cs.Batch.RoundCourse.RoundId == roundId);
            }
            if (batchId > 0)
            {
                query = query.Where(cs => cs.BatchId == batchId);
            }
            if (classDate != null)
            {
                // Matches the TSP-reported date by day, month and year, ignoring the time of
                // classDate. Rows without a TSP date don't match in the SQL this becomes.
                query = query.Where(cs => cs.AcutalDateByTsp.Value.Day == classDate.Value.Day && cs.AcutalDateByTsp.Value.Month == classDate.Value.Month && cs.AcutalDateByTsp.Value.Year == classDate.Value.Year);
            }

            return query.ToList();
        }
        /// <summary>
        /// For each running batch with held classes, this counts classes and topic-completed
        /// classes. IncompleteDate is the latest held class date, and CompleteDate is the latest
        /// completed one, null if none.
        /// </summary>
        public List<IncompleteClass> ImcompleteClass(int diffrent)
        {
            var query = batchRepository.Table.Join(classScheduleRepository.Table.Where(x => !x.Deleted), batch => batch.Id, classSchedule => classSchedule.BatchId, (batch, classSchedule) => new { batch, classSchedule }).Where(h => h.classSchedule.ActualDate != null && h.batch.BatchEndDate == null).GroupBy(h => new
            {
                h.batch
            }, h => new
            {
                ActualDate = h.classSchedule.ActualDate,
                h.classSchedule.TopicCompleted
            })
                                                        .Select(
                                    batchClasses => new
                                    {
                                        batchClasses.Key.batch,
                                        IncompleteDate = batchClasses.Max(x => x.ActualDate),
                                        CompleteDate = batchClasses.Where(x => x.TopicCompleted).Max(x => x.ActualDate),
                                        TotalClass = batchClasses.Count(),
                                        TotalCompletedClass = batchClasses.Count(x => x.TopicCompleted),
                                    });
            // A non-zero value keeps batches with at least that many uncompleted classes. Example:
            // 10 classes with 7 completed pass for 3 but not for 4. A negative value keeps every
            // batch.
            if (diffrent != 0)
            {
                return query.Where(x => (x.TotalClass - x.TotalCompletedClass) >= diffrent).Select(x => new IncompleteClass
                {
                    Batch = x.batch,
                    CompleteDate = x.CompleteDate,
                    IncompleteDate = x.IncompleteDate,
                    TotalClass = x.TotalClass,
                    TotalCompletedClass = x.TotalCompletedClass
                }).ToList();
            }
            else
            {
                // Zero keeps any batch with one or more uncompleted classes.
                return query.Where(x => x.TotalClass != x.TotalCompletedClass).Select(x => new IncompleteClass
                {
                    Batch = x.batch,
                    CompleteDate = x.CompleteDate,
                    IncompleteDate = x.IncompleteDate,
                    TotalClass = x.TotalClass,
                    TotalCompletedClass = x.TotalCompletedClass
                }).ToList();
            }

        }
    }
}
