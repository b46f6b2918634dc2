/*
 * Builds and queries trainee attendance from reader punches. ViewRawAttendance folds raw punches
 * (RawAttendance) into unsaved DailyAttendance rows, one per trainee and punch day, taking the
 * earliest punch as in-time and the latest as out-time. AttendanceProcess ties such rows to one
 * class and judges each through SetStatus and CalculateStatus against the class's shift. It then
 * inserts new rows or updates those already stored for that class. The batch views judge the same
 * kind of rows in memory through CalculateStatusDisplay and save nothing. Other methods filter
 * stored rows by round, batch, date, trainee and provider, count absences, summarise classes,
 * hours and fees, and pass class time assignments and setups straight to their repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRARERIX.Data;
using BRARERIX.Entity.Participant;
using System.Data.Entity;
using System.Linq.Expressions;
using MvcMembership;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Web;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Attendance.Online;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Entity.Reporting;
using BRARERIX.Entity.Schedule;

namespace BRARERIX.Service.Transaction.Attendance
{
    public class DailyAttendanceService : IDailyAttendanceService
    {
        private IRepository<DailyAttendance> dailyAttendanceRepository = null;

        private IRepository<RawAttendance> rawAttendanceRepository = null;
        private IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository = null;
        private IRepository<AttendanceSetup> attendanceSetupRepository = null;
        private IRepository<AttendanceCalculationMethod> attendanceCalculationMethodRepository = null;
        private IRepository<TraineeBatch> traineeBatchRepository = null;
        private IRepository<Trainee> traineeRepository = null;
        private IRepository<Batch> batchRepository = null;
        private IRepository<ClassTimeAssign> classTimeAssignRepository = null;

        private IRepository<ClassSchedule> classScheduleRepository = null;
        private IRepository<TraineeWithdrawl> traineeWithDrawlRepository = null;
        private IRepository<RoundCourse> roundCourseRepository = null;
        private IRepository<TraineeTransfer> traineeTransferRepository = null;
        private IRepository<Course> courseRepository = null;
        private IRepository<AbsentSetup> absentSetupRepository = null;
        private IUserService userService = null;

        readonly ImportRawAttendance.TraineeServiceClient importAttendance = new ImportRawAttendance.TraineeServiceClient();

        private IUserTrainingServiceProviderService userTrainingServiceProviderService = null;
        IRepository<OnlineTraineeAttendance> OnlineTraineeAttendanceRepository;

        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Cache key under which GetAllAttendanceCalculationMethods keeps the whole list of
        /// calculation methods.
        /// </summary>
        private const string ATTENDANCE_CALCULATION_METHOD_ALL_KEY = "AttendanceCalculationMethod";

        /// <summary>
        /// Used only to run the raw SQL of AttendanceReaderMissmatchGetAll.
        /// </summary>
        private IDbContext _dbContext;

        /// <summary>
        /// Every dependency is injected and stored as given; none is checked for null here, so a
        /// null one only fails when a method first uses it.
        /// </summary>
        public DailyAttendanceService(IRepository<DailyAttendance> dailyAttendanceRepository, IRepository<RawAttendance> rawAttendanceRepository, IRepository<AttendanceBatchSetup> attendanceBatchSetupRepository, IRepository<AttendanceSetup> attendanceSetupRepository, IRepository<AttendanceCalculationMethod> attendanceCalculationMethodRepository,
            IRepository<TraineeBatch> traineeBatchRepository, IRepository<Trainee> traineeRepository, IRepository<Batch> batchRepository, IRepository<ClassTimeAssign> classTimeAssignRepository,
            IRepository<ClassSchedule> classScheduleRepository, IRepository<TraineeWithdrawl> traineeWithDrawlRepository,
            IRepository<RoundCourse> roundCourseRepository, IRepository<TraineeTransfer> traineeTransferRepository, IRepository<Course> courseRepository, IRepository<AbsentSetup> absentSetupRepository, IUserService userService, IUserTrainingServiceProviderService userTrainingServiceProviderService, IDbContext dbContext, ICacheManager cacheManager, IRepository<OnlineTraineeAttendance> OnlineTraineeAttendanceRepository)
        {
            this.dailyAttendanceRepository = dailyAttendanceRepository;
            this.rawAttendanceRepository = rawAttendanceRepository;
            this.attendanceBatchSetupRepository = attendanceBatchSetupRepository;
            this.attendanceSetupRepository = attendanceSetupRepository;
            this.attendanceCalculationMethodRepository = attendanceCalculationMethodRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.traineeRepository = traineeRepository;
            this.batchRepository = batchRepository;
            this.classTimeAssignRepository = classTimeAssignRepository;
            this.classScheduleRepository = classScheduleRepository;
            this.traineeWithDrawlRepository = traineeWithDrawlRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.traineeTransferRepository = traineeTransferRepository;
            this.courseRepository = courseRepository;
            this.absentSetupRepository = absentSetupRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
            this._dbContext = dbContext;
            this._cacheManager = cacheManager;
            this.OnlineTraineeAttendanceRepository = OnlineTraineeAttendanceRepository;
        }
        /// <summary>
        /// Soft-deleted rows are filtered out, and the query runs only when the caller enumerates
        /// it.
        /// </summary>
        public IQueryable<DailyAttendance> GetAll()
        {
            return dailyAttendanceRepository.GetAll().Where(x => !x.Deleted);
        }

        /// <summary>
        /// Id 0 returns null without asking the repository.
        /// </summary>
        public DailyAttendance GetById(long id)
        {
            if (id == 0)
                return null;
            return dailyAttendanceRepository.GetById(id);
        }

        public void Insert(DailyAttendance model)
        {
            if (model == null)
                throw new ArgumentNullException("DailyAttendance");

            dailyAttendanceRepository.Insert(model);
        }

        /// <summary>
        /// An empty list throws ArgumentNullException even though it is not null; a null list fails
        /// earlier with NullReferenceException at Count.
        /// </summary>
        public void Insert(List<DailyAttendance> models)
        {
            if (models.Count == 0)
                throw new ArgumentNullException("DailyAttendance");

            dailyAttendanceRepository.Insert(models);
        }
        public void Update(DailyAttendance model)
        {
            if (model == null)
                throw new ArgumentNullException("DailyAttendance");
            dailyAttendanceRepository.Update(model);
        }

        /// <summary>
        /// Only null is refused here; an empty list is passed on to the repository, which
        /// SetIncomplete relies on when nothing matched.
        /// </summary>
        public void Update(List<DailyAttendance> model)
        {
            if (model == null)
                throw new ArgumentNullException("DailyAttendance");
            dailyAttendanceRepository.Update(model);
        }
        public void Delete(DailyAttendance model)
        {
            if (model == null)
                throw new ArgumentNullException("DailyAttendance");
            dailyAttendanceRepository.Delete(model);
        }

        /// <summary>
        /// Rows of every class of the batch whose status is Absent, Incomplete or 2. The batch
        /// filter runs in the database; the status filter runs in memory on the loaded rows.
        /// </summary>
        public List<DailyAttendance> GetAbsentTraineeByBatch(int BatchId)
        {
            int[] absentIds = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };
            // Status 2 rows are kept whatever their Deleted flag.
            return GetAll().Where(abs => abs.ClassSchedule.BatchId == BatchId).ToList().Where(abs => (!abs.Deleted && absentIds.Contains(abs.AttendanceStatus)) || abs.AttendanceStatus == 2).ToList();

        }

        /// <summary>
        /// Class and course schedule are loaded every time; trainee batch, batch and trainee only
        /// when include is true. The predicate and the Deleted filter are added to the query, so
        /// they run in the database when the result is enumerated.
        /// </summary>
        public IEnumerable<DailyAttendance> Search(Expression<Func<DailyAttendance, bool>> predicate, bool include = false)
        {
            var collection = dailyAttendanceRepository.Table
                                                        .Include(x => x.ClassSchedule)
                                                        .Include(x => x.ClassSchedule.CourseSchedule);

            if (include)
            {
                collection = collection.Include(x => x.TraineeBatch)
                             .Include(x => x.TraineeBatch.Batch)
                             .Include(x => x.TraineeBatch.Trainee);
            }
            return collection.Where(predicate).Where(x => !x.Deleted);
        }

        /// <summary>
        /// Each filter is optional: 0, null or an empty trainee number skips it. The filters are
        /// added to one query that runs only when enumerated, with trainee, batch and class loaded
        /// for each row.
        /// </summary>
        public IEnumerable<DailyAttendance> GetTraineesAttendance(int roundId, int batchId, DateTime? fromDate, DateTime? toDate, string traineeNo, int tspId)
        {
            var collection = dailyAttendanceRepository.Table
                                                        .Include(x => x.ClassSchedule)
                                                        .Include(x => x.ClassSchedule.CourseSchedule)
                                                        .Include(x => x.TraineeBatch)
                                                        .Include(x => x.TraineeBatch.Batch)
                                                        .Include(x => x.TraineeBatch.Trainee);

            // A batch id overrides the round: the round filter applies only when batchId is 0,
            // since a batch already belongs to one round.
            if (roundId > 0 && batchId == 0)
            {
                collection = collection.Where(da => da.ClassSchedule.Batch.RoundCourse.RoundId == roundId);
            }
            if (batchId > 0)
            {
                collection = collection.Where(da => da.ClassSchedule.BatchId == batchId);
            }

            if (fromDate.HasValue)
            {
                collection = collection.Where(da => da.ClassSchedule.ActualDate >= fromDate.Value);
            }
            if (toDate.HasValue)
            {
                collection = collection.Where(da => da.ClassSchedule.ActualDate <= toDate.Value);
            }
            if (!string.IsNullOrEmpty(traineeNo))
            {
                collection = collection.Where(da => da.TraineeBatch.Trainee.TraineeNo == traineeNo);
            }
            if (tspId > 0)
            {
                collection = collection.Where(da => da.TraineeBatch.Batch.TrainingServiceProviderId == tspId);
            }
            return collection;
        }

        /// <summary>
        /// Same filters as GetTraineesAttendance, kept to Absent and Incomplete rows, and narrowed
        /// for users in role TSP to the providers linked to their account. It reads
        /// HttpContext.Current, so it needs a current request with a signed-in user.
        /// </summary>
        public IEnumerable<DailyAttendance> GetAbsentTrainees(int roundId, int batchId, DateTime? fromDate, DateTime? toDate, string traineeNo, int tspId)
        {
            // Set by any round, batch, date or trainee filter; the tspId filter and the TSP role
            // filter do not set it.
            bool isSearch = false;

            // The first user found by the signed-in name supplies the ProviderUserKey used to find
            // that user's providers.
            var userList = userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            // For TSP users this stays a query of their undeleted provider links and is merged
            // into the attendance query below; other roles get no provider restriction here.
            IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                                            userTrainingServiceProviderService.GetAll()
                                            .Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey)
                                             .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];

            var collection = dailyAttendanceRepository.Table
                                                        .Include(x => x.ClassSchedule)
                                                        .Include(x => x.ClassSchedule.CourseSchedule)
                                                        .Include(x => x.TraineeBatch)
                                                        .Include(x => x.TraineeBatch.Batch)
                                                        .Include(x => x.TraineeBatch.Trainee);
            if (roundId > 0 && batchId == 0)
            {
                collection = collection.Where(da => da.ClassSchedule.Batch.RoundCourse.RoundId == roundId);
                isSearch = true;
            }
            if (batchId > 0)
            {
                collection = collection.Where(da => da.ClassSchedule.BatchId == batchId);
                isSearch = true;
            }
            if (fromDate.HasValue)
            {
                collection = collection.Where(da => da.ClassSchedule.ActualDate >= fromDate.Value);
                isSearch = true;
            }
            if (toDate.HasValue)
            {
                collection = collection.Where(da => da.ClassSchedule.ActualDate <= toDate.Value);
                isSearch = true;
            }
            if (!string.IsNullOrEmpty(traineeNo))
            {
                collection = collection.Where(da => da.TraineeBatch.Trainee.TraineeNo == traineeNo);
                isSearch = true;
            }

            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                collection = collection.Where(da => tspIds.Contains(da.TraineeBatch.Batch.TrainingServiceProviderId));
            }
            if (tspId > 0)
            {
                collection = collection.Where(da => da.TraineeBatch.Batch.TrainingServiceProviderId == tspId);
            }
            int[] absentIds = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };
            collection = collection.Where(da => absentIds.Contains(da.AttendanceStatus));
            // A call with no search filter returns only the 1000 rows with the newest
            // AcutalDateByTsp, so an open list stays bounded.
            if (!isSearch)
            {
                collection = collection.OrderByDescending(x => x.ClassSchedule.AcutalDateByTsp).Take(1000);
            }

            return collection;
        }
        public IQueryable<RawAttendance> GetRawAttendaces()
        {
            return rawAttendanceRepository.Table;
        }

        /// <summary>
        /// A row with neither time, or with both, keeps its status; only an in-time without an
        /// out-time is marked.
        /// </summary>
        public void IncompleteSwap(int[] traineeIds, DateTime attendaceDate)
        {
            SetIncomplete(FindDailyAttendances(traineeIds, attendaceDate).Where(x => x.AttendenceEntryTime.HasValue && !x.AttendaceOutTime.HasValue).ToList());
        }


        /// <summary>
        /// A null TotalMinute or a null MinimumTime fails the lifted &lt; comparison, so such rows
        /// keep their status. FindShift is asked per row; a class without a shift falls back to the
        /// batch's current shift, and a batch with none makes MinimumTime throw.
        /// </summary>
        public void IncompleteTime(int[] traineeIds, DateTime attendaceDate)
        {
            SetIncomplete(FindDailyAttendances(traineeIds, attendaceDate).Where(x => x.TotalMinute < FindShift(x.ClassSchedule, x.ClassSchedule.BatchId).MinimumTime).ToList());
        }


        public void AddRawAttendace(RawAttendance model)
        {
            rawAttendanceRepository.Insert(model);
        }
        public void AddRawAttendaces(List<RawAttendance> model)
        {
            rawAttendanceRepository.Insert(model);
        }

        #region Private Method

        /// <summary>
        /// The trainees' rows of the classes held on the date.
        /// </summary>
        private List<DailyAttendance> FindDailyAttendances(int[] traineeIds, DateTime attendaceDate)
        {
            // Half-open range from the date's midnight to the next midnight: a class at 23:59
            // counts, one at the next midnight does not. The shift chain is included so FindShift
            // can read a class's own shift without another query.
            DateTime fromDate = attendaceDate.Date, toDate = fromDate.AddDays(1);
            return dailyAttendanceRepository.Table.Include(x => x.ClassSchedule.AttendanceBatchSetup.AttendanceSetup)
                .Where(x => !x.Deleted && traineeIds.Contains(x.TraineeBatch.TraineeId) && x.ClassSchedule.ActualDate >= fromDate && x.ClassSchedule.ActualDate < toDate)
                .ToList();
        }

        /// <summary>
        /// Each status is overwritten in memory and the whole list is saved by one Update(List)
        /// call; an empty list still reaches the repository.
        /// </summary>
        private void SetIncomplete(List<DailyAttendance> dailyAttendances)
        {
            foreach (var dailyAttendance in dailyAttendances)
                dailyAttendance.AttendanceStatus = (int)AttendanceStatus.Incomplete;
            Update(dailyAttendances);
        }

        /// <summary>
        /// Status code for the batch views, which show rows without saving them. It follows the
        /// same rules as CalculateStatus except for Any Time without CalculateTime. A row with no
        /// in-time returns 1 before any shift time is parsed. An unknown calculationMethod id
        /// leaves the method null, and the Name check throws.
        /// </summary>
        private int CalculateStatusDisplay(int calculationMethod, bool CalculateTime, int? MinimumTime, int TotalTime, string shiftInTime, string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            var attendanceCalculationMethod = GetAllAttendanceCalculationMethods().Where(x => x.Id == calculationMethod).FirstOrDefault();

            if (!inTime.HasValue)
            {
                return 1; //1-> absent
            }

            // The grace limit is the shift in-time on the in-punch's date at second 1, plus the
            // grace minutes. Shift "09:00" with grace 15 gives 09:15:01, so a punch at 09:15:00 is
            // on time and one at 09:16 is grace. The shift string must read hours:minutes; one
            // without a colon throws at index 1.
            DateTime inTimeGrace = new DateTime(inTime.Value.Year, inTime.Value.Month, inTime.Value.Day,
                Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 1).AddMinutes(graceTime);

            // Shift end on the in-punch's date at second 0, with no grace added. An out-punch at
            // exactly 17:00:00 meets a "17:00" shift end.
            DateTime outTimeGrace = new DateTime(inTime.Value.Year, inTime.Value.Month, inTime.Value.Day,
                Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]), 0);


            // Any Time judges worked minutes, never the punch times. With CalculateTime, 481
            // minutes against a minimum of 480 is on time, but 480 gives 6, as does a null
            // MinimumTime. A row without an out-punch arrives from SetStatus with TotalTime 0 and
            // so gets 6.
            if (attendanceCalculationMethod.Name == "Any Time")
            {
                if (attendanceCalculationMethod.IsTimeRequired)
                {
                    // With CalculateTime false there is no time to judge, so an in-punch counts as
                    // on time, as when no time is required.
                    if (CalculateTime)
                    {
                        if (!inTime.HasValue && !outTime.HasValue)
                        {
                            return 1; //1-> Absent
                        }
                        else if (TotalTime > MinimumTime)
                        {
                            return 0; // 0-> On time
                        }
                        else
                        {
                            return 6; //6-> grace+leave       
                        }
                    }
                    return 0; //0-> On time
                }
                else
                {
                    return 0;
                }
            }

            // Required Both judges both punches once the shift has ended and only the in-punch
            // before that. Without IsTimeRequired, the return after this block makes any in-punch
            // on time.
            if (attendanceCalculationMethod.Name == "Required Both")
            {
                if (attendanceCalculationMethod.IsTimeRequired)
                {

                    // For any date before today Now is past outTimeGrace, so the full rule
                    // applies. On the class day itself, before shift end, the out-punch may still
                    // come, so only the in-time is judged.
                    if (DateTime.Now > outTimeGrace)
                    {
                        if (CalculateTime)
                        {
                            if (!inTime.HasValue || !outTime.HasValue)
                            {
                                return 1;// 1-> Absent
                            }
                            else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace && TotalTime > MinimumTime)
                            {
                                return 0;//0-> On time
                            }
                            else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace && TotalTime > MinimumTime)
                            {
                                return 5;//5-> Grace
                            }
                            else if (TotalTime < MinimumTime)
                            {
                                // Short time outweighs punctuality: a pair of punches with
                                // TotalTime below MinimumTime gets 6 even when the in-punch was on
                                // time.
                                return 6;//6-> grace+leave 
                            }
                            else
                            {
                                // Reached when the out-punch is before shift end and TotalTime is
                                // not below MinimumTime, when TotalTime equals MinimumTime, or
                                // when MinimumTime is null.
                                return 1;// 1-> Absent
                            }

                        }
                        else
                        {
                            if (!inTime.HasValue || !outTime.HasValue)
                            {
                                return 1; //1-> Absent
                            }
                            else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace)
                            {
                                return 0;//0-> On time
                            }
                            else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace)
                            {
                                return 5; //5-> Grace
                            }
                            else
                            {
                                // An out-punch before shift end lands here however early the
                                // in-punch was.
                                return 1; //1-> Absent
                            }
                        }
                    }
                    else
                    {
                        // While the shift is still running the grace limit alone decides: with a
                        // 09:15:01 limit, in at 09:10 is on time and in at 09:20 is grace.
                        if (!inTime.HasValue)// normal day  
                        {
                            return 1; //1-> Absent
                        }
                        else if (inTime.Value <= inTimeGrace)
                        {
                            return 0;//0-> On time
                        }
                        else if (inTime.Value > inTimeGrace)
                        {
                            return 5;//5-> Grace
                        }
                        else return 1;
                    }

                }

                // Required Both without IsTimeRequired: an in-punch alone makes the row on time.
                return 0; //0-> On time
            }
            else if (attendanceCalculationMethod.Name == "Required InTime" && attendanceCalculationMethod.IsTimeRequired)
            {
                // Required InTime applies only with IsTimeRequired; without it the name falls to
                // the last branch. With CalculateTime, the in-time picks on time or grace only
                // when TotalTime exceeds MinimumTime; short, equal or null minimums give 1 here,
                // where Required Both gives 6 for short time.
                if (CalculateTime)
                {
                    if (!inTime.HasValue)
                    {
                        return 1; //1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace && TotalTime > MinimumTime)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace && TotalTime > MinimumTime)
                    {
                        return 5; //5-> Grace
                    }
                    else if (TotalTime < MinimumTime)
                    {
                        return 1; // 1-> Absent
                    }
                    else return 1;
                }
                else
                {
                    // Without CalculateTime this rule still needs an out-punch to be present,
                    // though only the in-time then decides between on time and grace.
                    if (!inTime.HasValue || !outTime.HasValue)
                    {
                        return 1; //1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace)
                    {
                        return 5; //5-> Grace
                    }
                    else return 1;

                }
            }
            else
            {
                // Reached by any other method name and by Required InTime without IsTimeRequired.
                // It follows Required Both without minutes: after shift end both punches are
                // needed and the out-time must reach shift end; before it only the in-time counts.
                if (DateTime.Now > outTimeGrace)
                {
                    if (!inTime.HasValue || !outTime.HasValue)
                    {
                        return 1;//1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace)
                    {
                        return 5;//5-> Grace
                    }
                    else
                        return 1;
                }
                else
                {
                    if (!inTime.HasValue)
                    {
                        return 1;//1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace)
                    {
                        return 5;//5-> Grace
                    }
                    else return 1;
                }
            }
        }


        /// <summary>
        /// Status code stored by AttendanceProcess through SetStatus. It differs from
        /// CalculateStatusDisplay in one case. Any Time with IsTimeRequired but without
        /// CalculateTime leaves the Any Time block without returning and is judged by the last
        /// branch: both punches against the shift after shift end, the in-time alone before it.
        /// </summary>
        private int CalculateStatus(int calculationMethod, bool CalculateTime, int? MinimumTime, int TotalTime, string shiftInTime, string shiftOutTime, int graceTime, DateTime? inTime, DateTime? outTime)
        {
            var attendanceCalculationMethod = GetAllAttendanceCalculationMethods().Where(x => x.Id == calculationMethod).FirstOrDefault();

            if (!inTime.HasValue)
            {
                return 1; //1-> absent
            }

            DateTime inTimeGrace = new DateTime(inTime.Value.Year, inTime.Value.Month, inTime.Value.Day,
                Convert.ToInt32(shiftInTime.Split(':')[0]), Convert.ToInt32(shiftInTime.Split(':')[1]), 1).AddMinutes(graceTime);

            DateTime outTimeGrace = new DateTime(inTime.Value.Year, inTime.Value.Month, inTime.Value.Day,
                Convert.ToInt32(shiftOutTime.Split(':')[0]), Convert.ToInt32(shiftOutTime.Split(':')[1]), 0);


            if (attendanceCalculationMethod.Name == "Any Time")
            {
                // Without CalculateTime no return is reached in this block, so the row goes on to
                // the name checks below.
                if (attendanceCalculationMethod.IsTimeRequired)
                {
                    if (CalculateTime)
                    {
                        if (!inTime.HasValue && !outTime.HasValue)
                        {
                            return 1; //1-> Absent
                        }
                        else if (TotalTime > MinimumTime)
                        {
                            return 0; // 0-> On time
                        }
                        else
                        {
                            return 6; //6-> grace+leave       
                        }
                    }
                }
                else
                {
                    return 0;
                }
            }

            if (attendanceCalculationMethod.Name == "Required Both")
            {
                if (attendanceCalculationMethod.IsTimeRequired)
                {

                    if (DateTime.Now > outTimeGrace)
                    {
                        if (CalculateTime)
                        {
                            if (!inTime.HasValue || !outTime.HasValue)
                            {
                                return 1;// 1-> Absent
                            }
                            else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace && TotalTime > MinimumTime)
                            {
                                return 0;//0-> On time
                            }
                            else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace && TotalTime > MinimumTime)
                            {
                                return 5;//5-> Grace
                            }
                            else if (TotalTime < MinimumTime)
                            {
                                return 6;//6-> grace+leave 
                            }
                            else
                            {
                                return 1;// 1-> Absent
                            }

                        }
                        else
                        {
                            if (!inTime.HasValue || !outTime.HasValue)
                            {
                                return 1; //1-> Absent
                            }
                            else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace)
                            {
                                return 0;//0-> On time
                            }
                            else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace)
                            {
                                return 5; //5-> Grace
                            }
                            else
                            {
                                return 1; //1-> Absent
                            }
                        }
                    }
                    else
                    {
                        if (!inTime.HasValue)// normal day  
                        {
                            return 1; //1-> Absent
                        }
                        else if (inTime.Value <= inTimeGrace)
                        {
                            return 0;//0-> On time
                        }
                        else if (inTime.Value > inTimeGrace)
                        {
                            return 5;//5-> Grace
                        }
                        else return 1;
                    }

                }

                return 0; //0-> On time
            }
            else if (attendanceCalculationMethod.Name == "Required InTime" && attendanceCalculationMethod.IsTimeRequired)
            {
                if (CalculateTime)
                {
                    if (!inTime.HasValue)
                    {
                        return 1; //1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace && TotalTime > MinimumTime)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace && TotalTime > MinimumTime)
                    {
                        return 5; //5-> Grace
                    }
                    else if (TotalTime < MinimumTime)
                    {
                        return 1; // 1-> Absent
                    }
                    else return 1;
                }
                else
                {
                    if (!inTime.HasValue || !outTime.HasValue)
                    {
                        return 1; //1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace)
                    {
                        return 5; //5-> Grace
                    }
                    else return 1;

                }
            }
            else
            {
                if (DateTime.Now > outTimeGrace)
                {
                    if (!inTime.HasValue || !outTime.HasValue)
                    {
                        return 1;//1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace && outTime.Value >= outTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace && outTime.Value >= outTimeGrace)
                    {
                        return 5;//5-> Grace
                    }
                    else
                        return 1;
                }
                else
                {
                    if (!inTime.HasValue)
                    {
                        return 1;//1-> Absent
                    }
                    else if (inTime.Value <= inTimeGrace)
                    {
                        return 0;//0-> On time
                    }
                    else if (inTime.Value > inTimeGrace)
                    {
                        return 5;//5-> Grace
                    }
                    else return 1;
                }
            }
        }

        /// <summary>
        /// Only AttendanceStatus.Late gets a remark; every other status, absent included, gets an
        /// empty string.
        /// </summary>
        private string CalculateRemarks(int attendanceStatus)
        {
            string remarkText = string.Empty;
            if (attendanceStatus == (int)AttendanceStatus.Late)
                remarkText = "Late";

            return remarkText;
        }

        /// <summary>
        /// Only undeleted current trainee batches, with trainee and batch loaded. A batch id wins
        /// over the round id, which applies only when batchId is 0; both 0 give every current
        /// trainee batch.
        /// </summary>
        private List<TraineeBatch> FindTraineeBatches(int roundId, int batchId)
        {
            var collection = traineeBatchRepository.Table.Include(x => x.Trainee).Include(x => x.Batch).Where(x => !x.Deleted && x.CurrentBatch);
            if (roundId > 0 && batchId == 0)
            {
                collection = collection.Where(x => x.Batch.RoundCourse.RoundId == roundId);
            }
            if (batchId > 0)
            {
                collection = collection.Where(x => x.BatchId == batchId);
            }
            return collection.ToList();
        }

        /// <summary>
        /// Puts the trainee batch, its id and batch number on rows that carry only a trainee id.
        /// </summary>
        private List<DailyAttendance> SetTraineeBatch(List<DailyAttendance> dailyAttendances, List<TraineeBatch> traineeBatches)
        {
            // A trainee listed in more than one of the given trainee batches keeps the first one
            // met. The rows are changed in place and the same list is returned.
            var byTrainee = traineeBatches.GroupBy(x => x.TraineeId).ToDictionary(g => g.Key, g => g.First());
            foreach (var dailyAttendance in dailyAttendances)
            {
                // Both callers take the trainee ids from the same list of trainee batches, so
                // every row's trainee is found; a row for any other trainee would throw
                // KeyNotFoundException.
                var traineeBatch = byTrainee[dailyAttendance.TraineeBatch.TraineeId];
                dailyAttendance.TraineeBatch = traineeBatch;
                dailyAttendance.TraineeBatchId = traineeBatch.Id;
                dailyAttendance.BatchNo = traineeBatch.Batch.BatchNo;
            }
            return dailyAttendances;
        }

        /// <summary>
        /// The batch's punch days, each linked to the class the batch held that day if any; with
        /// display the status and remark follow the shift (CalculateStatusDisplay).
        /// </summary>
        private List<DailyAttendance> ViewRawBatchAttendance(int batchId, DateTime? actualDate, bool display)
        {
            var traineeBatches = FindTraineeBatches(0, batchId);
            // With a date, the punches cover that day only; without one, every punch day of the
            // batch's current trainees.
            var dailyAttendances = SetTraineeBatch(ViewRawAttendance(new HashSet<int>(traineeBatches.Select(x => x.TraineeId)), actualDate), traineeBatches);
            // Only undeleted classes with a date entered by the provider (AcutalDateByTsp) can be
            // matched to a punch day.
            var classSchedules = classScheduleRepository.Table
                                                        .Include(x => x.AttendanceBatchSetup)
                                                        .Include(x => x.AttendanceBatchSetup.AttendanceSetup)
                                                        .Where(x => x.BatchId == batchId && !x.Deleted && x.AcutalDateByTsp != null)
                                                        .ToList();
            foreach (var dailyAttendance in dailyAttendances)
            {
                // Matched on the calendar day alone; when two classes share a day, the first
                // loaded takes the row. Unmatched rows keep ClassScheduleId 0, which the public
                // wrappers use to split class days from other days.
                var classSchedule = classSchedules.FirstOrDefault(x => x.AcutalDateByTsp.Value.Date == dailyAttendance.ClassDate.Date);
                if (classSchedule != null)
                {
                    dailyAttendance.ClassScheduleId = classSchedule.Id;
                    dailyAttendance.ClassSchedule = classSchedule;
                }
                if (display)
                {
                    // SetStatus replaces the Present or Absent set from the punches. On a day
                    // without a class, a batch with no current shift makes FindShift return null
                    // and SetStatus throw.
                    SetStatus(dailyAttendance, FindShift(classSchedule, batchId), true);
                }
            }
            return dailyAttendances;
        }

        /// <summary>
        /// A class keeps the shift that was current when it was created (ClassTimeChange); a day
        /// without a class, or a class without a shift, takes the batch's current shift.
        /// </summary>
        private AttendanceSetup FindShift(ClassSchedule classSchedule, int batchId)
        {
            if (classSchedule != null && classSchedule.AttendanceBatchSetup != null)
                return classSchedule.AttendanceBatchSetup.AttendanceSetup;
            // Null when the batch has no current shift.
            return attendanceBatchSetupRepository.Table.Where(x => x.BatchId == batchId && x.IsCurrentShift).Select(x => x.AttendanceSetup).FirstOrDefault();
        }

        /// <summary>
        /// Sets worked minutes, status and remark of a row from its in- and out-time and the
        /// shift; display takes CalculateStatusDisplay, processing CalculateStatus.
        /// </summary>
        private void SetStatus(DailyAttendance dailyAttendance, AttendanceSetup attendanceSetup, bool display)
        {
            DateTime? inTime = dailyAttendance.AttendenceEntryTime;
            DateTime? outTime = dailyAttendance.AttendaceOutTime;
            // Minutes from first to last punch, rounded by Convert.ToInt32: 09:05 to 16:35 gives
            // 450. It is null unless both times are set, and a lone punch gives 0.
            dailyAttendance.TotalMinute = inTime.HasValue && outTime.HasValue ? Convert.ToInt32((outTime.Value - inTime.Value).TotalMinutes) : (int?)null;
            // The status rules take a row without a duration as 0 minutes.
            int totalTime = dailyAttendance.TotalMinute ?? 0;

            dailyAttendance.AttendanceStatus = display
                ? CalculateStatusDisplay(attendanceSetup.AttendanceCalculationMethodId, attendanceSetup.CalculateTime, attendanceSetup.MinimumTime, totalTime, attendanceSetup.ShiftInTime, attendanceSetup.ShiftOutTime, attendanceSetup.GraceTime, inTime, outTime)
                : CalculateStatus(attendanceSetup.AttendanceCalculationMethodId, attendanceSetup.CalculateTime, attendanceSetup.MinimumTime, totalTime, attendanceSetup.ShiftInTime, attendanceSetup.ShiftOutTime, attendanceSetup.GraceTime, inTime, outTime);
            dailyAttendance.Remark = CalculateRemarks(dailyAttendance.AttendanceStatus);
        }

        /// <summary>
        /// Contact plus hands-on hours of one class of the course (as the invoices count them).
        /// </summary>
        private static decimal ClassSessionHours(ClassSchedule classSchedule)
        {
            // Batch, RoundCourse and Course must be loaded, as ShowAttendanceSummary includes
            // them. For example, 2 contact plus 1 hands-on hour give 3 per class.
            var course = classSchedule.Batch.RoundCourse.Course;
            return course.ContactSessionHours + course.HandSessionHours;
        }

        /// <summary>
        /// The rate stored on the class, else the round course's rate for the batch's kind of
        /// class (ClassTimeChange.SaveNewClassSchedule).
        /// </summary>
        private static decimal ClassHourlyRate(ClassSchedule classSchedule)
        {
            var batch = classSchedule.Batch;
            // For example, a class with no stored rate in a batch marked online takes
            // RoundCourse.OnlineHourlyRate.
            return classSchedule.HourlyRate ?? (batch.IsOnlineClass ? batch.RoundCourse.OnlineHourlyRate : batch.RoundCourse.HourlyRate);
        }
        #endregion

        /// <summary>
        /// Builds unsaved rows, one per trainee of the set per day on which any trainee of the set
        /// punched, so a trainee who did not punch that day still gets a row. Example: A punches at
        /// 08:58 and 17:03 on a day and B not at all; A's row gets those times and Present, while
        /// B's group is empty, takes the day's midnight and ends Absent with no times. The inner
        /// punch query runs once per loaded trainee, and the grouping runs in memory.
        /// </summary>
        public List<DailyAttendance> ViewRawAttendance(HashSet<int> traineeIds, DateTime? actualDate, DateTime? toActualDate)
        {
            // With actualDate set and no toActualDate, every punch from actualDate on is taken.
            // The cross join with trainees, then Distinct, gives one key per trainee per punch
            // day. The left join and grouping then take the earliest punch as in-time and the
            // latest as out-time.
            var traineeDays = traineeRepository.Table.Where(x => traineeIds.Contains(x.Id)).ToList()
                .SelectMany(trainee => actualDate != null ? rawAttendanceRepository.Table.Where(x => x.AttendanceDate >= actualDate.Value && (toActualDate == null || x.AttendanceDate <= toActualDate) && traineeIds.Contains(x.TraineeId)).ToList() : rawAttendanceRepository.Table.Where(x => traineeIds.Contains(x.TraineeId)).ToList(), (trainee, rawAttendance) => new { trainee.Id, rawAttendance.AttendanceDate.Day, rawAttendance.AttendanceDate.Month, rawAttendance.AttendanceDate.Year }).Distinct()
                .GroupJoin(actualDate != null ? rawAttendanceRepository.Table.Where(x => x.AttendanceDate >= actualDate.Value && (toActualDate == null || x.AttendanceDate <= toActualDate) && traineeIds.Contains(x.TraineeId)) : rawAttendanceRepository.Table.Where(x => traineeIds.Contains(x.TraineeId)),
                  trainee => new { TraineeId = trainee.Id, Day = trainee.Day, Month = trainee.Month, Year = trainee.Year },
                  rawAttendance => new { TraineeId = rawAttendance.TraineeId, Day = rawAttendance.AttendanceDate.Day, Month = rawAttendance.AttendanceDate.Month, Year = rawAttendance.AttendanceDate.Year },
                  (trainee, rawAttendances) => new { trainee, rawAttendances })
                .SelectMany(joined => joined.rawAttendances.DefaultIfEmpty(),
                  (joined, rawAttendance) => new { joined, rawAttendance })
                .Select(row => new { row, attendanceDateTime = row.rawAttendance == null ? new DateTime(row.joined.trainee.Year, row.joined.trainee.Month, row.joined.trainee.Day) : row.rawAttendance.AttendanceDate })
                .Where(x => traineeIds.Contains(x.row.joined.trainee.Id))
                .GroupBy(x => new { TraineeId = x.row.joined.trainee.Id, x.row.joined.trainee.Day, x.row.joined.trainee.Month, x.row.joined.trainee.Year, cday = x.attendanceDateTime.Day, cmonth = x.attendanceDateTime.Month, cyear = x.attendanceDateTime.Year },
                  x => new { AttendanceDate = x.row.rawAttendance == null ? new DateTime(x.row.joined.trainee.Year, x.row.joined.trainee.Month, x.row.joined.trainee.Day) : x.row.rawAttendance.AttendanceDate })
                .Select(day => new { TraineeId = day.Key.TraineeId, AttendanceDateInTime = day.Min(x => (DateTime?)x.AttendanceDate), AttendanceDateOutTime = day.Max(x => (DateTime?)x.AttendanceDate), ClassDate = (new DateTime(day.Key.cyear, day.Key.cmonth, day.Key.cday)) });

            List<DailyAttendance> dailyAttendanceLists = new List<DailyAttendance>();
            foreach (var item in traineeDays.ToList())
            {
                // A time of exactly 00:00:00 is read as no punch, since that is the value given to
                // a trainee's empty day above; a real punch at midnight is dropped the same way.
                // In- and out-time are judged separately, so a lone punch sets both to the same
                // time. Each row carries only a stub TraineeBatch holding the trainee id, which
                // SetTraineeBatch or the caller replaces.
                dailyAttendanceLists.Add(new DailyAttendance
                {
                    ClassDate = item.ClassDate,
                    AttendanceStatus = item.AttendanceDateInTime != null && string.Format("{0:HH:mm:ss}", item.AttendanceDateInTime) != "00:00:00" ? (int)AttendanceStatus.Present : (int)AttendanceStatus.Absent,
                    Remark = string.Empty,
                    AttendenceEntryTime = item.AttendanceDateInTime != null && (string.Format("{0:HH:mm:ss}", item.AttendanceDateInTime) != "00:00:00") ? item.AttendanceDateInTime : null,
                    AttendaceOutTime = item.AttendanceDateOutTime != null && (string.Format("{0:HH:mm:ss}", item.AttendanceDateOutTime) != "00:00:00") ? item.AttendanceDateOutTime : null,
                    ClassScheduleId = 0,
                    Deleted = false,
                    TraineeBatch = new TraineeBatch
                    {
                        TraineeId = item.TraineeId,

                    }
                });
            }

            return dailyAttendanceLists;
        }

        public List<DailyAttendance> ViewRawAttendance(HashSet<int> traineeIds, DateTime? actualDate)
        {
            // One day, from its midnight to its last tick; no date gives every punch day.
            if (actualDate.HasValue)
                return ViewRawAttendance(traineeIds, actualDate.Value.Date, actualDate.Value.Date.AddDays(1).AddTicks(-1));
            return ViewRawAttendance(traineeIds, null, null);
        }

        /// <summary>
        /// One day: from and to are the same date, so the range covers that whole day.
        /// </summary>
        public List<DailyAttendance> ViewRawAttendance(int roundId, int batchId, DateTime actualDate)
        {
            return ViewRawAttendance(roundId, batchId, actualDate, actualDate);
        }

        /// <summary>
        /// The punches of the current trainees of a batch, or of every batch of the round when no
        /// batch is given, from the first to the last whole day.
        /// </summary>
        public List<DailyAttendance> ViewRawAttendance(int roundId, int batchId, DateTime actualDate, DateTime toActualDate)
        {
            var traineeBatches = FindTraineeBatches(roundId, batchId);
            // The end becomes the last tick of toActualDate's day, so a range of a single date
            // still spans all of it, and a time of day in either argument is ignored.
            var dailyAttendances = ViewRawAttendance(new HashSet<int>(traineeBatches.Select(x => x.TraineeId)), actualDate.Date, toActualDate.Date.AddDays(1).AddTicks(-1));
            return SetTraineeBatch(dailyAttendances, traineeBatches);
        }

        /// <summary>
        /// Punch days of the batch on which it held a class (AcutalDateByTsp), each row linked to
        /// that class.
        /// </summary>
        public List<DailyAttendance> ViewRawAttendance(int batchId, DateTime? ActualDate, bool display = false)
        {
            // Rows whose day matched a class of the batch. ViewRawNonScheduleAttendance returns
            // the remaining rows of the same list, split on ClassScheduleId 0.
            return ViewRawBatchAttendance(batchId, ActualDate, display).Where(x => x.ClassScheduleId != 0).ToList();
        }

        /// <summary>
        /// Punch days of the batch on which it held no class.
        /// </summary>
        public List<DailyAttendance> ViewRawNonScheduleAttendance(int batchId, DateTime? actualDate, bool display = false)
        {
            return ViewRawBatchAttendance(batchId, actualDate, display).Where(x => x.ClassScheduleId == 0).ToList();
        }

        /// <summary>
        /// The punches of the batch's trainees as the attendance service takes them: only a punch
        /// on a reader of the batch's provider counts (AttendanceService.TraineeReaderValid).
        /// One row per trainee per punch day; a trainee with no such punch that day is absent.
        /// </summary>
        public List<DailyAttendance> ViewRawAttendanceFromService(int batchId, DateTime? actualDate)
        {
            // A batch id that is not found leaves batch null, and the next line throws. The valid
            // readers are those of the batch's training service provider.
            var batch = batchRepository.Table.Include(x => x.TrainingServiceProvider.TspBioReaders).FirstOrDefault(x => x.Id == batchId);
            var readerIds = batch.TrainingServiceProvider.TspBioReaders.Select(x => x.ReaderId).ToList();
            var traineeBatches = FindTraineeBatches(0, batchId);
            var traineeIds = traineeBatches.Select(x => x.TraineeId).ToList();

            // Punches on other readers are ignored, so a trainee who punched only elsewhere shows
            // as absent. Unlike ViewRawAttendance, a punch at 00:00:00 counts here as a real
            // punch.
            var query = rawAttendanceRepository.Table.Where(x => traineeIds.Contains(x.TraineeId) && readerIds.Contains(x.ReaderId));
            if (actualDate.HasValue)
            {
                var fromDate = actualDate.Value.Date;
                var toDate = fromDate.AddDays(1);
                query = query.Where(x => x.AttendanceDate >= fromDate && x.AttendanceDate < toDate);
            }
            var punches = query.ToList();

            List<DailyAttendance> dailyAttendanceLists = new List<DailyAttendance>();
            // Days come in ascending order, and only days with at least one valid punch appear. On
            // each such day every current trainee of the batch gets a row.
            foreach (var day in punches.Select(x => x.AttendanceDate.Date).Distinct().OrderBy(x => x))
            {
                foreach (var traineeBatch in traineeBatches)
                {
                    // In-time is the earliest and out-time the latest of the trainee's own punches
                    // that day; a single punch sets both.
                    var own = punches.Where(x => x.TraineeId == traineeBatch.TraineeId && x.AttendanceDate.Date == day).ToList();
                    dailyAttendanceLists.Add(new DailyAttendance
                    {
                        ClassDate = day,
                        AttendanceStatus = own.Any() ? (int)AttendanceStatus.Present : (int)AttendanceStatus.Absent,
                        Remark = string.Empty,
                        AttendenceEntryTime = own.Any() ? own.Min(x => x.AttendanceDate) : (DateTime?)null,
                        AttendaceOutTime = own.Any() ? own.Max(x => x.AttendanceDate) : (DateTime?)null,
                        ClassScheduleId = 0,
                        Deleted = false,
                        TraineeBatchId = traineeBatch.Id,
                        TraineeBatch = traineeBatch,
                        BatchNo = traineeBatch.Batch.BatchNo
                    });
                }
            }
            return dailyAttendanceLists;
        }

        /// <summary>
        /// Stores one DailyAttendance per selected trainee of the batch for the class: in-time is
        /// the first punch of the day and out-time the last; the status follows the class's shift
        /// (CalculateStatus) and a late status gets the remark "Late". A trainee already processed
        /// for the class has the row updated, not a second one.
        /// </summary>
        public List<DailyAttendance> AttendanceProcess(int batchId, int[] traineeIds, DateTime attendaceDate, int classScheduleId)
        {
            // The class is looked up by the id widened to long. An unknown id leaves classSchedule
            // null; the shift then comes from the batch's current shift, and the rows carry the id
            // but no class object.
            long id = classScheduleId;
            var classSchedule = classScheduleRepository.Table
                                                        .Include(x => x.AttendanceBatchSetup)
                                                        .Include(x => x.AttendanceBatchSetup.AttendanceSetup)
                                                        .FirstOrDefault(x => x.Id == id);
            // A batch without a shift leaves the setup null, and the status rules then throw.
            var attendanceSetup = FindShift(classSchedule, batchId);

            // Undeleted trainee batches of this batch for the selected trainees, not limited to
            // current ones; a selected trainee outside the batch gets no row.
            var traineeBatches = traineeBatchRepository.Table.Include(x => x.Trainee).Include(x => x.Batch)
                .Where(x => x.BatchId == batchId && !x.Deleted && traineeIds.Contains(x.TraineeId)).ToList();
            // Punches of the selected trainees for the whole attendance date. A trainee with no
            // punch that day gets null times and, through CalculateStatus, status 1.
            var punches = ViewRawAttendance(new HashSet<int>(traineeIds), attendaceDate);
            // Stored undeleted rows of this class, so a rerun updates them rather than adding
            // duplicates; if a trainee batch already has several, only the first one found is
            // updated.
            var processed = dailyAttendanceRepository.Table.Where(x => x.ClassScheduleId == id && !x.Deleted).ToList();

            var inserts = new List<DailyAttendance>();
            var updates = new List<DailyAttendance>();
            foreach (var traineeBatch in traineeBatches)
            {
                // The one-day call yields at most one row per trainee, so the first match is that
                // trainee's whole day.
                var punch = punches.FirstOrDefault(x => x.TraineeBatch.TraineeId == traineeBatch.TraineeId);
                var dailyAttendance = processed.FirstOrDefault(x => x.TraineeBatchId == traineeBatch.Id);
                if (dailyAttendance == null)
                {
                    dailyAttendance = new DailyAttendance { TraineeBatchId = traineeBatch.Id, ClassScheduleId = id, Deleted = false };
                    inserts.Add(dailyAttendance);
                }
                else
                {
                    updates.Add(dailyAttendance);
                }
                dailyAttendance.TraineeBatch = traineeBatch;
                dailyAttendance.ClassSchedule = classSchedule;
                dailyAttendance.BatchNo = traineeBatch.Batch.BatchNo;
                dailyAttendance.ClassDate = attendaceDate.Date;
                dailyAttendance.AttendenceEntryTime = punch != null ? punch.AttendenceEntryTime : null;
                dailyAttendance.AttendaceOutTime = punch != null ? punch.AttendaceOutTime : null;
                // Every row of the run is judged against the single shift found for the class.
                SetStatus(dailyAttendance, attendanceSetup, false);
            }
            // Insert(List) throws on an empty list, so both saves are guarded by their counts.
            if (inserts.Count > 0)
                Insert(inserts);
            if (updates.Count > 0)
                Update(updates);

            // New rows come first, then updated ones, each group in the order the trainee batches
            // were loaded.
            return inserts.Concat(updates).ToList();
        }

        /// <summary>
        /// Trainee batches whose absences (status 1 or 6) in classes held up to lastDate number
        /// AbsentCount or more, each with { absences, classes with attendance }.
        /// </summary>
        public IDictionary<TraineeBatch, int[]> GetAbsentCountByTrainee(int AbsentCount, DateTime? lastDate = null, int? roundId = null, int? batchid = null)
        {
            int[] absentIds = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };
            // Only undeleted rows of undeleted classes are counted. Each optional filter narrows
            // by the class's date, round or batch; null, or 0 for the ids, skips it.
            var collection = dailyAttendanceRepository.Table
                                                        .Include(x => x.TraineeBatch)
                                                        .Include(x => x.TraineeBatch.Batch)
                                                        .Include(x => x.TraineeBatch.Trainee)
                                                        .Where(x => !x.Deleted && !x.ClassSchedule.Deleted);
            if (lastDate.HasValue)
            {
                collection = collection.Where(da => da.ClassSchedule.ActualDate <= lastDate.Value);
            }
            if (roundId.HasValue && roundId.Value > 0)
            {
                collection = collection.Where(da => da.ClassSchedule.Batch.RoundCourse.RoundId == roundId.Value);
            }
            if (batchid.HasValue && batchid.Value > 0)
            {
                collection = collection.Where(da => da.ClassSchedule.BatchId == batchid.Value);
            }

            // Grouping runs in memory after loading. Example: AbsentCount 3 and a trainee batch
            // with 10 rows, 2 absent and 1 incomplete, gives the entry {3, 10}. AbsentCount 0
            // takes every trainee batch with any row.
            return collection.ToList()
                .GroupBy(x => x.TraineeBatchId)
                .Select(g => new { g.First().TraineeBatch, Absent = g.Count(x => absentIds.Contains(x.AttendanceStatus)), Total = g.Count() })
                .Where(x => x.Absent >= AbsentCount)
                .ToDictionary(x => x.TraineeBatch, x => new[] { x.Absent, x.Total });
        }

        /// <summary>
        /// For each trainee batch with attendance in the batch's classes held on the date: true
        /// when absent (status 1 or 6).
        /// </summary>
        public IDictionary<int, bool> GetAbsentCountByBatch(int batchId, DateTime attendanceDate)
        {
            int[] absentIds = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };
            var fromDate = attendanceDate.Date;
            var toDate = fromDate.AddDays(1);
            // A trainee batch with several classes that day counts as absent if any of them is
            // absent. A trainee batch with no row that day does not appear in the dictionary.
            return dailyAttendanceRepository.Table
                .Where(x => !x.Deleted && x.ClassSchedule.BatchId == batchId && !x.ClassSchedule.Deleted && x.ClassSchedule.ActualDate >= fromDate && x.ClassSchedule.ActualDate < toDate)
                .ToList()
                .GroupBy(x => x.TraineeBatchId)
                .ToDictionary(g => g.Key, g => g.Any(x => absentIds.Contains(x.AttendanceStatus)));
        }

        /// <summary>
        /// Per round and course type, the classes held (ActualDate) in the range: batches, trainees
        /// present (status 0 or 5), hours (class session hours of the course per class) and their
        /// fee at the class's hourly rate. Type is the course type to summarise; 0 takes all.
        /// </summary>
        public List<AttendanceSummary> ShowAttendanceSummary(int type, DateTime fromDate, DateTime toDate)
        {
            // Present and Late both count a trainee as attending.
            int[] presentIds = { (int)AttendanceStatus.Present, (int)AttendanceStatus.Late };
            // toDate is compared as given, so a midnight toDate leaves out later classes of that
            // day. The course type filter runs in memory after every class in the range has been
            // loaded with its attendance rows.
            var classSchedules = classScheduleRepository.Table
                                                        .Include(x => x.Batch)
                                                        .Include(x => x.Batch.RoundCourse)
                                                        .Include(x => x.Batch.RoundCourse.Course)
                                                        .Include(x => x.DailyAttendances)
                                                        .Where(x => !x.Deleted && x.ActualDate >= fromDate && x.ActualDate <= toDate)
                                                        .ToList()
                                                        .Where(x => type == 0 || x.Batch.RoundCourse.Course.CourseType == type);

            // Hours and fees are summed per class held. Example: a course of 2 contact and 1
            // hands-on hour at rate 100 over 4 classes gives 12 hours and a fee of 1200.
            // TotalHours is rounded by Convert.ToInt32, half to even, so 12.5 becomes 12.
            // TotalTrainees counts distinct trainee batches present at least once in the group.
            return classSchedules
                .GroupBy(x => new { x.Batch.RoundCourse.RoundId, x.Batch.RoundCourse.Course.CourseType })
                .Select(g => new AttendanceSummary
                {
                    RoundId = g.Key.RoundId,
                    CourseType = g.Key.CourseType,
                    TotalBatches = g.Select(x => x.BatchId).Distinct().Count(),
                    TotalTrainees = g.SelectMany(x => x.DailyAttendances).Where(x => !x.Deleted && presentIds.Contains(x.AttendanceStatus)).Select(x => x.TraineeBatchId).Distinct().Count(),
                    TotalHours = Convert.ToInt32(g.Sum(x => ClassSessionHours(x))),
                    TotalCourseFee = g.Sum(x => ClassSessionHours(x) * ClassHourlyRate(x))
                })
                .OrderBy(x => x.RoundId).ThenBy(x => x.CourseType)
                .ToList();
        }



        public void RawAttendanceSendMail(string sender, string[] to, string[] cc, string subject, StringBuilder body, string Organization)
        {
            // The two breaks are appended to the caller's StringBuilder, which keeps them after
            // the call.
            body.Append("<br />").Append("<br />").AppendLine();

            // No host or credentials are set here, so SmtpClient uses its configured defaults. A
            // bad address or a failed send throws to the caller, and both objects are disposed
            // either way.
            using (SmtpClient smtp = new SmtpClient())
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(sender);
                foreach (string item in to)
                {
                    message.To.Add(item);
                }

                message.Subject = subject;
                message.Body = body.ToString();
                message.IsBodyHtml = true;
                foreach (string item in cc)
                {
                    message.CC.Add(item);
                }
                smtp.Send(message);
            }
        }

        public IQueryable<ClassTimeAssign> GetAllClassTimeAsign()
        {
            return classTimeAssignRepository.GetAll();
        }

        public IQueryable<ClassTimeAssign> SearchAllClassTimeAsign(Expression<Func<ClassTimeAssign, bool>> predicate)
        {
            return classTimeAssignRepository.Search(predicate);
        }

        public ClassTimeAssign GetByIdClassTimeAsign(int id)
        {
            if (id == 0)
                return null;
            return classTimeAssignRepository.GetById(id);
        }

        public void InsertClassTimeAsign(ClassTimeAssign model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assign");
            if (classTimeAssignRepository != null)
                classTimeAssignRepository.Insert(model);
        }

        public void UpdateClassTimeAsign(ClassTimeAssign model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assign");
            classTimeAssignRepository.Update(model);
        }
        public void DeleteClassTimeAsign(ClassTimeAssign model)
        {
            if (model == null)
                throw new ArgumentNullException("Class Time Assign");
            classTimeAssignRepository.Delete(model);
        }
        /// <summary>
        /// The table query is passed to the cache manager as the loader for
        /// ATTENDANCE_CALCULATION_METHOD_ALL_KEY. The status rules look a method up by id in this
        /// list and branch on its Name, so renaming a method changes which rule applies.
        /// </summary>
        public List<AttendanceCalculationMethod> GetAllAttendanceCalculationMethods()
        {
            var query = attendanceCalculationMethodRepository.Table;

            return _cacheManager.Get(ATTENDANCE_CALCULATION_METHOD_ALL_KEY, () =>
            {

                return query.ToList();
            });
        }
        public IQueryable<AttendanceSetup> GetAllAttendanceSetups()
        {
            return attendanceSetupRepository.Table;
        }
        /// <summary>
        /// A null model throws a plain Exception, not the ArgumentNullException the attendance
        /// methods use.
        /// </summary>
        public void InsertAttendanceSetup(AttendanceSetup model)
        {
            if (model == null)
                throw new Exception("AttendanceSetup");
            attendanceSetupRepository.Insert(model);
        }
        public void UpdateAttendanceSetup(AttendanceSetup model)
        {
            if (model == null)
                throw new Exception("AttendanceSetup");
            attendanceSetupRepository.Update(model);
        }

        public AttendanceBatchSetup GetByIdAttendanceBatchSetup(int id)
        {
            return attendanceBatchSetupRepository.GetById(id);
        }
        public IQueryable<AttendanceBatchSetup> GetAllAttendanceBatchSetups()
        {
            return attendanceBatchSetupRepository.Table;
        }
        public IQueryable<AttendanceBatchSetup> GetAttendanceBatchSetups(Expression<Func<AttendanceBatchSetup, bool>> predicate)
        {
            return attendanceBatchSetupRepository.Search(predicate);
        }


        public void InsertAttendanceBatchSetup(AttendanceBatchSetup model)
        {
            if (model == null)
                throw new Exception("AttendanceBatchSetup");
            attendanceBatchSetupRepository.Insert(model);
        }

        public void UpdateBatchAttendanceSetup(AttendanceBatchSetup model)
        {
            if (model == null)
                throw new Exception("AttendanceBatchSetup");
            attendanceBatchSetupRepository.Update(model);
        }

        public List<Entity.Transaction.Alarm.AttendanceReaderMissmatch> AttendanceReaderMissmatchGetAll()
        {
            // Lists punches by trainees in a current batch, made on a reader other than one of the
            // batch provider's readers. A punch is kept if it falls from the start of the day
            // seven days back onward and within 23 hours after a class of the batch by
            // AcutalDateByTsp, with RoundId above 29 and at most 200000 rows. The punched reader
            // must belong to some provider, whose short name is reported. Each batch reader
            // differing from the punched one gives its own row, so a provider with several readers
            // can report one punch more than once.
            var script = "SELECT top 200000 g.[Id]\r\n" +
                         "      ,[TraineeNo]\r\n" +
                         "      ,a.[Name]\r\n" +
                         "\t  ,d.RoundId\r\n" +
                         "\t  ,c.BatchNo\r\n" +
                         "\t  ,c.TrainingServiceProviderId\r\n" +
                         "\t  ,BatchReaderId=f.ReaderId\r\n" +
                         "\t  ,PunchedCaptureTsp=j.ShortName\r\n" +
                         "\t  ,PunchedReaderId=g.ReaderId\r\n" +
                         "\t  ,AttendanceDate=g.AttendanceDate\r\n" +
                         "  FROM [dbo].[Trainee] a\r\n" +
                         "  inner join dbo.TraineeBatch b on  a.Id=b.TraineeId and b.CurrentBatch=1\r\n" +
                         "  inner join dbo.Batch c on b.BatchId=c.Id\r\n" +
                         "  inner join dbo.RoundCourse d on c.RoundCourseId=d.Id\r\n" +
                         "  inner join dbo.TrainingServiceProvider e on c.TrainingServiceProviderId=e.Id\r\n" +
                         "  inner join dbo.TspBioReaders f on f.TspId=e.Id\r\n" +
                         "  inner join dbo.RawAttendances g on a.Id=g.TraineeId\r\n" +
                         "  inner join dbo.TspBioReaders i on g.ReaderId=i.ReaderId\r\n" +
                         "  inner join dbo.TrainingServiceProvider j on i.TspId=j.Id\r\n" +
                         "  inner join dbo.ClassSchedule h on c.Id=h.BatchId \r\n" +
                         "  where f.ReaderId<>g.ReaderId and d.RoundId>29 and g.AttendanceDate >= dateadd(day,-7, CONVERT(date, getdate()))\r\n" +
                         "  and g.AttendanceDate between h.AcutalDateByTsp and dateadd(HOUR,23,h.AcutalDateByTsp)\r\n" +
                         "  order by g.AttendanceDate, c.BatchNo, a.TraineeNo  desc";
            return _dbContext.ExecuteStoredProcedureList<Entity.Transaction.Alarm.AttendanceReaderMissmatch>(script).ToList();
        }
    }
}
