/*
 * Serves the batch examination screens and reports: it stores and searches sittings, picks the
 * trainees due for each kind of sitting, builds examination-and-attendance reports, and composes
 * result mails. Marks data is read through GetMarksEntries and then narrowed in memory by Sitting
 * and LastSitting. Those narrowed entries feed three paths: the per-sitting trainee lists, the
 * flat status rows and the report rows. Reports come from GetExaminationAttendance, which takes a
 * list of classes chosen either by hour windows or by the date of an original sitting. No query
 * result is kept between calls; each method reads the repositories afresh.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Service.Mail;
using MvcMembership;

namespace BRARERIX.Service.Examination
{
    public class BatchExaminationService : IBatchExaminationService
    {
        #region Constant
        private const string All_BATCH_EXAMINATION_KEY = "brarerix.all.batchexamination";

        /// <summary>
        /// ExaminationMarksEntry.ResultStatus: 0 passed, 1 failed, 2 absent. A failed trainee sits
        /// the re-take and an absent one the absent examination (ExaminationTypeE 1 and 2).
        /// </summary>
        private const int RESULT_PASSED = 0;
        private const int RESULT_FAILED = 1;
        private const int RESULT_ABSENT = 2;

        /// <summary>
        /// Daily attendance statuses counted as absent, as DailyAttendanceService counts them: 1
        /// absent and 6 grace+leave (left before the minimum time); the 6s are also the leaves.
        /// </summary>
        private static readonly int[] ABSENT_ATTENDANCE_STATUSES = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };
        private const int LEAVE_ATTENDANCE_STATUS = (int)AttendanceStatus.Incomplete;

        #endregion

        #region Fields

        /// <summary>
        /// Each repository is queried fresh on every call; no query result is cached in these
        /// fields, so repeated calls see current data.
        /// </summary>
        private IRepository<BRARERIX.Entity.RoundReference.Batch> batchRepository;
        private IRepository<BRARERIX.Entity.RoundReference.Course> courseRepository;
        private IRepository<BRARERIX.Entity.RoundReference.RoundCourse> roundCourseRepository;
        private IRepository<BRARERIX.Entity.Schedule.ClassSchedule> classScheduleRepository;
        private IRepository<BRARERIX.Entity.Examination.BatchExamination> batchExaminationRepository;
        private IRepository<BRARERIX.Entity.Participant.TraineeBatch> traineeBatchRepository;
        private IRepository<BRARERIX.Entity.Examination.ExaminationMarksEntry> examinationMarksEntryRepository;
        private IRepository<BRARERIX.Entity.Examination.CourseExamination> courseExaminationRepository;
        private IRepository<BRARERIX.Entity.Transaction.Attendance.DailyAttendance> dailyAttendanceRepository;
        private IRepository<BRARERIX.Entity.Participant.TrainingServiceProvider> trainingServiceProviderRepository;
        private IRepository<BRARERIX.Entity.Participant.TspManager> tspManagerRepository;
        private IRepository<BRARERIX.Entity.Transaction.TraineeWithdrawl> traineeWithdrawlRepository;
        private IRepository<BRARERIX.Entity.Transaction.TraineeTransfer> traineeTransferRepository;
        private IRepository<BRARERIX.Entity.Participant.Trainee> traineeRepository;
        private IRepository<BRARERIX.Entity.ApplicationSetup.InvoiceMonthlyParam> invoiceMonthlyParamRepository;

        /// <summary>
        /// In the code here, _mailService is used only to save mail logs. _userService only turns a
        /// user name into the key stored on such a log.
        /// </summary>
        private IMailService _mailService;
        private IUserService _userService;
        private BRARERIX.Entity.Caching.ICacheManager _cacheManager;
        #endregion

        #region ctor

        public BatchExaminationService(IRepository<BRARERIX.Entity.RoundReference.Batch> batchRepository,
            IRepository<BRARERIX.Entity.RoundReference.Course> courseRepository,
            IRepository<BRARERIX.Entity.RoundReference.RoundCourse> roundCourseRepository,
            IRepository<BRARERIX.Entity.Schedule.ClassSchedule> classScheduleRepository,
            IRepository<BRARERIX.Entity.Examination.BatchExamination> batchExaminationRepository,
            IRepository<BRARERIX.Entity.Participant.TraineeBatch> traineeBatchRepository,
            IRepository<BRARERIX.Entity.Examination.ExaminationMarksEntry> examinationMarksEntryRepository,
            IRepository<BRARERIX.Entity.Examination.CourseExamination> courseExaminationRepository,
            IRepository<BRARERIX.Entity.Transaction.Attendance.DailyAttendance> dailyAttendanceRepository,
            IRepository<BRARERIX.Entity.Participant.TrainingServiceProvider> trainingServiceProviderRepository,
            IRepository<BRARERIX.Entity.Transaction.TraineeWithdrawl> traineeWithdrawlRepository,
            IRepository<BRARERIX.Entity.Transaction.TraineeTransfer> traineeTransferRepository,
            IRepository<BRARERIX.Entity.Participant.Trainee> traineeRepository,
            IRepository<BRARERIX.Entity.ApplicationSetup.InvoiceMonthlyParam> invoiceMonthlyParamRepository,
            IMailService mailService, IUserService userService,
            IRepository<BRARERIX.Entity.Participant.TspManager> tspManagerRepository
            , BRARERIX.Entity.Caching.ICacheManager cacheManager)
        {
            // Every dependency is stored as given and none is checked for null, so a missing one
            // fails only when a method first uses it.
            this.batchRepository = batchRepository;
            this.courseRepository = courseRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.classScheduleRepository = classScheduleRepository;
            this.batchExaminationRepository = batchExaminationRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.examinationMarksEntryRepository = examinationMarksEntryRepository;
            this.courseExaminationRepository = courseExaminationRepository;
            this.dailyAttendanceRepository = dailyAttendanceRepository;
            this.trainingServiceProviderRepository = trainingServiceProviderRepository;
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;
            this.traineeTransferRepository = traineeTransferRepository;
            this.traineeRepository = traineeRepository;
            this.invoiceMonthlyParamRepository = invoiceMonthlyParamRepository;

            _mailService = mailService;
            _userService = userService;
            this.tspManagerRepository = tspManagerRepository;
            this._cacheManager = cacheManager;
        }

        

        #endregion

        #region Private Methods
        /// <summary>
        /// Returns, as text, the CourseExamination id (not the BatchExamination id) of the batch's
        /// most recent original sitting dated on or before endDate. For example, originals on day 5
        /// and day 20 with endDate on day 25 give the course examination of day 20.
        /// GetExaminationByClassSchedule turns the text back into a number with Convert.ToInt32.
        /// </summary>
        private string FindExaminationNo(int batchId, DateTime startDate, DateTime endDate)
        {
            var examinations = (from batchExamination in batchExaminationRepository.Table
                                 join courseExamination in courseExaminationRepository.Table
                                     on batchExamination.CourseExaminationId equals courseExamination.Id

                                 where (batchExamination.BatchId == batchId && batchExamination.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL
                                        && batchExamination.ExamDate <= endDate)
                                 orderby batchExamination.ExamDate descending
                                 select new
                                 {
                                     courseExamination.Id,
                                     batchExamination.ExamDate
                                 });

            // ExamDate <= endDate is already part of the query, so any row found here qualifies.
            // The first row after the descending sort is therefore the latest, and ToList runs the
            // query before FirstOrDefault picks it.
            if (examinations.Any(x => x.ExamDate <= endDate))
            {
                return examinations.OrderByDescending(x => x.ExamDate).Where(x => x.ExamDate <= endDate).ToList().FirstOrDefault().Id.ToString();
            }

            var examinationsFromStart = examinations.Where(x => x.ExamDate >= startDate).ToList();

            if (examinationsFromStart.Any())
            {
                return examinationsFromStart.LastOrDefault().Id.ToString();
            }
            // Reached when the batch has no original sitting on or before endDate; the caller then
            // converts "0" to 0 for its lookup.
            return "0";
        }

        /// <summary>
        /// The marks entries of the batch's sittings of one course examination (0 takes every
        /// course examination), with the sitting, the trainee and the spot mark.
        /// </summary>
        private List<ExaminationMarksEntry> GetMarksEntries(int batchId, int courseExaminationId)
        {
            // Soft-deleted entries and entries of soft-deleted sittings are both left out. The
            // Includes load the sitting, trainee and spot mark in the same query, so callers can
            // read x.BatchExamination and x.TraineeBatch.Trainee after ToList without more round
            // trips.
            return examinationMarksEntryRepository.Table
                .Include(x => x.BatchExamination)
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Include(x => x.SpotExaminationMarksEntry)
                .Where(x => !x.Deleted && !x.BatchExamination.Deleted && x.BatchExamination.BatchId == batchId
                    && (courseExaminationId == 0 || x.BatchExamination.CourseExaminationId == courseExaminationId))
                .ToList();
        }

        /// <summary>
        /// Takes the first entry in list order whose sitting has the given type; if a trainee had
        /// two entries of one type, only the earlier in the list is seen. Returns null when none
        /// match, which callers turn into 0 marks, null dates or an absent result.
        /// </summary>
        private static ExaminationMarksEntry Sitting(IEnumerable<ExaminationMarksEntry> marksEntries, ExaminationMarksEntry.ExaminationTypeE examType)
        {
            return marksEntries.FirstOrDefault(x => x.BatchExamination.ExamType == (int)examType);
        }

        /// <summary>
        /// The last sitting among the entries of one trainee and course examination, by date and
        /// then by sitting; the mid-monthly assessment is not a sitting. Null for no entry.
        /// </summary>
        private static ExaminationMarksEntry LastSitting(IEnumerable<ExaminationMarksEntry> marksEntries)
        {
            // For example, an original on day 1 and a re-take on day 10 give the re-take. Two
            // sittings on the same day are ordered by their ExamType number, and the higher number
            // is taken. A trainee with only mid-monthly entries gives null.
            return marksEntries.Where(x => x.BatchExamination.ExamType != (int)ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY)
                .OrderBy(x => x.BatchExamination.ExamDate).ThenBy(x => x.BatchExamination.ExamType).LastOrDefault();
        }

        private static decimal Marks(ExaminationMarksEntry marksEntry, Func<ExaminationMarksEntry, decimal?> marks)
        {
            // Gives 0 both for a missing entry and for a selector that yields null. For example,
            // EaMarks 40 with EaMarksGrace 2 gives 42, and with no grace it gives 40.
            return marksEntry == null ? 0 : marks(marksEntry) ?? 0;
        }

        /// <summary>
        /// The trainees of the batch who sit its examinations: not deleted, and neither withdrawn
        /// nor transferred out (a withdrawal or transfer not flagged Deleted).
        /// </summary>
        private List<TraineeBatch> GetExaminationTrainees(int batchId)
        {
            // The withdrawal and transfer tests run in SQL through the navigation collections.
            // Only transfers out (FromTraineeTransfers) exclude a trainee, so one transferred into
            // this batch stays. Sorting by TraineeNo fixes the order of every sitting list built
            // from this.
            return traineeBatchRepository.Table
                .Include(x => x.Trainee)
                .Where(x => x.BatchId == batchId && !x.Deleted
                    && x.TraineeWithdrawls.Where(tw => !tw.Deleted).Count() == 0
                    && x.FromTraineeTransfers.Where(tt => !tt.Deleted).Count() == 0)
                .OrderBy(x => x.Trainee.TraineeNo)
                .ToList();
        }

        /// <summary>
        /// For each trainee of the batch whose entries of the course examination satisfy sits,
        /// the entry of the sitting asked for, or a new unsaved one on the batch's sitting when
        /// the trainee's marks are not entered yet.
        /// </summary>
        private List<ExaminationMarksEntry> GetTraineesForExamination(int batchId, int courseExaminationId,
            ExaminationMarksEntry.ExaminationTypeE examType, Func<List<ExaminationMarksEntry>, bool> sits)
        {
            int type = (int)examType;
            List<ExaminationMarksEntry> marksEntries = GetMarksEntries(batchId, courseExaminationId);
            // The batch's sitting of the requested type for this course examination. When it has
            // not been created yet this is null, and the new entries below then carry
            // BatchExaminationId 0 and a null BatchExamination.
            BatchExamination batchExamination = batchExaminationRepository.Table.FirstOrDefault(be => !be.Deleted && be.BatchId == batchId
                && be.CourseExaminationId == courseExaminationId && be.ExamType == type);

            var trainees = new List<ExaminationMarksEntry>();
            foreach (TraineeBatch traineeBatch in GetExaminationTrainees(batchId))
            {
                // All of this trainee's entries for the course examination, of every sitting type,
                // so that sits can inspect the original when deciding who takes a later sitting.
                List<ExaminationMarksEntry> entries = marksEntries.Where(x => x.TraineeBatchId == traineeBatch.Id).ToList();
                if (!sits(entries))
                    continue;
                // An existing entry is returned as loaded, so marks already entered are shown. A
                // new entry is only built here; it is not added to any repository.
                trainees.Add(Sitting(entries, examType) ?? new ExaminationMarksEntry
                {
                    BatchExaminationId = batchExamination != null ? batchExamination.Id : 0,
                    BatchExamination = batchExamination,
                    TraineeBatchId = traineeBatch.Id,
                    TraineeBatch = traineeBatch
                });
            }
            return trainees;
        }

        /// <summary>
        /// The batch's classes held between the hour bounds: as in GetClassSchedules, those left
        /// after the classes that fromHours completes, up to the class that completes toHours.
        /// </summary>
        private List<ClassSchedule> GetClassSchedules(int batchId, decimal fromHours, decimal toHours)
        {
            // Every class is taken as one full session of the course's contact plus hands-on
            // hours. For example, 2+1 gives 3 hours, so fromHours 30 and toHours 60 skip 10
            // classes and take the next 10. Convert.ToInt32 rounds halves to even, so fromHours
            // 31.5 gives 10.5 and then 10 classes.
            Course course = GetRoundCourse(batchId).Course;
            decimal classSessionHours = course.ContactSessionHours + course.HandSessionHours;
            int fromClass = Convert.ToInt32(fromHours / classSessionHours);
            // Only held classes (with an ActualDate) count, in date order. A Take count of zero or
            // less gives an empty list, and session hours of zero make the decimal division throw.
            return classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate != null).OrderBy(css => css.ActualDate).ToList()
                .Skip(fromClass).Take(Convert.ToInt32(toHours / classSessionHours) - fromClass).ToList();
        }

        /// <summary>
        /// Computer Fundamentals classes differ in length: the n-th class held takes the hours of
        /// the n-th line of the course outline (ComputerFundamentalsCourseDetail by SerialNo), and
        /// the course's session hours past its end. A class is between the bounds when the hours
        /// completed with it are above fromHours and at most toHours.
        /// </summary>
        private List<ClassSchedule> GetCfClassSchedules(int batchId, decimal fromHours, decimal toHours)
        {
            // The outline hours are listed once, in SerialNo order, and indexed by the running
            // class number. A course with no outline lines gives every class the course's session
            // hours, just like the whole-session method.
            RoundCourse roundCourse = GetRoundCourse(batchId);
            List<decimal> classHours = roundCourse.ComputerFundamentalsCourseDetails.OrderBy(cfd => cfd.SerialNo)
                .Select(cfd => cfd.ContactSessionHours + cfd.HandSessionHours).ToList();
            decimal sessionHours = roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;

            var classSchedules = new List<ClassSchedule>();
            decimal completedHours = 0;
            int classNo = 0;
            foreach (ClassSchedule classSchedule in classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate != null).OrderBy(css => css.ActualDate).ToList())
            {
                // For example, with outline hours 2, 2, 3, session hours 3, fromHours 2 and
                // toHours 7, the classes complete 2, 4, 7 and 10 hours. The second and third
                // classes are taken. The first is not, because 2 is not above fromHours, and the
                // loop goes on through every class even once toHours is passed.
                completedHours += classNo < classHours.Count ? classHours[classNo] : sessionHours;
                classNo++;
                if (completedHours > fromHours && completedHours <= toHours)
                    classSchedules.Add(classSchedule);
            }
            return classSchedules;
        }

        /// <summary>
        /// The batch and its provider with one row per trainee of the batch (traineeId 0 takes
        /// all, withdrawn and transferred ones too) and per course examination given. Each row
        /// holds the marks of every sitting, the attendance of the classes given, and the
        /// withdrawal and transfer. The header examination is courseExamination, may be null.
        /// </summary>
        private ExaminationAttendance GetExaminationAttendance(Batch batch, CourseExamination courseExamination,
            List<CourseExamination> courseExaminations, int traineeId, List<ClassSchedule> classSchedules)
        {
            // The sittings, marks of every course examination of the batch (id 0), attendance,
            // withdrawals, transfers and trainees are each read once. They are then matched per
            // trainee in memory inside the loop below.
            List<BatchExamination> batchExaminations = batchExaminationRepository.Table.Where(be => !be.Deleted && be.BatchId == batch.Id).ToList();
            List<ExaminationMarksEntry> marksEntries = GetMarksEntries(batch.Id, 0);
            List<long> classScheduleIds = classSchedules.Select(css => css.Id).ToList();
            // Contains over the id list becomes an IN test in SQL. With no classes the list is
            // empty, so no attendance is found and every count is zero.
            List<DailyAttendance> attendances = dailyAttendanceRepository.Table
                .Where(da => !da.Deleted && classScheduleIds.Contains(da.ClassScheduleId)).ToList();
            List<TraineeWithdrawl> withdrawls = traineeWithdrawlRepository.Table
                .Where(tw => !tw.Deleted && tw.TraineeBatch.BatchId == batch.Id).ToList();
            // Both transfers out of and into this batch are read. The Includes load both sides'
            // batches so that BatchNo can be read for the row without another query.
            List<TraineeTransfer> transfers = traineeTransferRepository.Table
                .Include(tt => tt.FromTraineeBatch.Batch)
                .Include(tt => tt.ToTraineeBatch.Batch)
                .Where(tt => !tt.Deleted && (tt.FromTraineeBatch.BatchId == batch.Id || tt.ToTraineeBatch.BatchId == batch.Id)).ToList();
            // Unlike GetExaminationTrainees, withdrawn and transferred trainees stay here, so the
            // report can show their withdrawal date or transfer batch.
            List<TraineeBatch> traineeBatches = traineeBatchRepository.Table
                .Include(tb => tb.Trainee)
                .Where(tb => tb.BatchId == batch.Id && !tb.Deleted && (traineeId == 0 || tb.TraineeId == traineeId))
                .OrderBy(tb => tb.Trainee.TraineeNo).ToList();

            TrainingServiceProvider tsp = batch.TrainingServiceProvider;
            var examinationAttendance = new ExaminationAttendance
            {
                BatchId = batch.Id,
                BatchNo = batch.BatchNo,
                TspId = tsp.Id,
                TspName = tsp.Name,
                TspShortName = tsp.ShortName,
                TspAddress = string.Join(", ", new[] { tsp.Address1, tsp.Address2, tsp.Address3 }.Where(address => !string.IsNullOrEmpty(address))),
                TspBuninessDesignation = tsp.BusinessDesignation,
                TspBusinessContact = tsp.BusinessContact,
                TspBusinessEMail = tsp.BusinessEmail,
                TspTechnicalContact = tsp.TechnicalContact,
                TspTechnicalEMail = tsp.TechnicalEmail,
                TspPhone = tsp.PhoneNo,
                TotalClassCount = classSchedules.Count
            };
            // The header fields below are set only when a course examination is given. Without an
            // original sitting, Id is 0, ExamDate is DateTime.MinValue, and month and year come
            // from the course examination.
            if (courseExamination != null)
            {
                BatchExamination original = batchExaminations.FirstOrDefault(be => be.CourseExaminationId == courseExamination.Id
                    && be.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL);
                examinationAttendance.Id = original != null ? original.Id : 0;
                examinationAttendance.PassMarkNote = courseExamination.PassMarkNote;
                examinationAttendance.CourseExaminationId = courseExamination.Id;
                examinationAttendance.ExamNo = courseExamination.ExamNo;
                examinationAttendance.ExamMonth = (original != null && original.ExamMonth.HasValue ? original.ExamMonth.Value : courseExamination.ExamMonth).ToString();
                examinationAttendance.ExamYear = (original != null && original.ExamYear.HasValue ? original.ExamYear.Value : courseExamination.ExamYear).ToString();
                examinationAttendance.ExamDate = original != null ? original.ExamDate : DateTime.MinValue;
            }

            foreach (TraineeBatch traineeBatch in traineeBatches)
            {
                // Rows are trainee-major: with several course examinations, one trainee's rows are
                // adjacent, in the order of the list passed in.
                foreach (CourseExamination rowExamination in courseExaminations)
                {
                    // A trainee with several withdrawals gets the most recent by WithDrawlDate.
                    // The transfer whose From side is this trainee batch is the move out of it and
                    // fills the transferTo parameter; the one whose To side matches is the move
                    // in.
                    examinationAttendance.TraineeExaminationAttendances.Add(GetTraineeExaminationAttendance(traineeBatch, rowExamination,
                        batchExaminations.FirstOrDefault(be => be.CourseExaminationId == rowExamination.Id && be.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL),
                        marksEntries.Where(x => x.TraineeBatchId == traineeBatch.Id && x.BatchExamination.CourseExaminationId == rowExamination.Id).ToList(),
                        attendances.Where(da => da.TraineeBatchId == traineeBatch.Id).ToList(),
                        withdrawls.Where(tw => tw.TraineeBatchId == traineeBatch.Id).OrderByDescending(tw => tw.WithDrawlDate).FirstOrDefault(),
                        transfers.FirstOrDefault(tt => tt.FromTraineeBatchId == traineeBatch.Id),
                        transfers.FirstOrDefault(tt => tt.ToTraineeBatchId == traineeBatch.Id)));
                }
            }
            return examinationAttendance;
        }

        /// <summary>
        /// One trainee in one course examination. An absent trainee's marks are those of the
        /// absent examination; the result is that of the last sitting, and absent when no marks
        /// are entered. Marks include their grace marks.
        /// </summary>
        private static TraineeExaminationAttendance GetTraineeExaminationAttendance(TraineeBatch traineeBatch, CourseExamination courseExamination,
            BatchExamination batchExamination, List<ExaminationMarksEntry> marksEntries, List<DailyAttendance> attendances,
            TraineeWithdrawl withdrawl, TraineeTransfer transferTo, TraineeTransfer transferFrom)
        {
            // Each sitting is picked by type from this trainee's entries for one course
            // examination, and any of them may be null.
            ExaminationMarksEntry original = Sitting(marksEntries, ExaminationMarksEntry.ExaminationTypeE.ORIGINAL);
            ExaminationMarksEntry absent = Sitting(marksEntries, ExaminationMarksEntry.ExaminationTypeE.ABSENT);
            ExaminationMarksEntry retake = Sitting(marksEntries, ExaminationMarksEntry.ExaminationTypeE.RETAKE);
            ExaminationMarksEntry special = Sitting(marksEntries, ExaminationMarksEntry.ExaminationTypeE.SPECIAL);
            // When both exist, the absent entry wins. ExaminationMarksEntryId and the spot and
            // midterm marks then come from the absent entry as well, not only the main marks.
            ExaminationMarksEntry marks = absent ?? original;
            ExaminationMarksEntry last = LastSitting(marksEntries);
            // TransferDate takes the move out when there is one, else the move in.
            TraineeTransfer transfer = transferTo ?? transferFrom;

            // ResultStatus falls back to RESULT_ABSENT when the trainee has only mid-monthly
            // entries or none. For example, attendance rows Absent, Incomplete and one of any
            // other status give TotalPresent 1, TotalAbsent 2 and TotalLeave 1, because a leave is
            // counted among the absences too. Project marks carry no grace term, unlike the other
            // three marks.
            return new TraineeExaminationAttendance
            {
                TraineeId = traineeBatch.TraineeId,
                TraineeNo = traineeBatch.Trainee.TraineeNo,
                TraineeName = traineeBatch.Trainee.Name,
                ExaminationMarksEntryId = marks != null ? marks.Id : 0,
                EaMarks = Marks(marks, x => x.EaMarks + (x.EaMarksGrace ?? 0)),
                ObjectiveMarks = Marks(marks, x => x.ObjectiveMarks + (x.ObjectiveMarksGrace ?? 0)),
                DescriptiveMarks = Marks(marks, x => x.DescriptiveMarks + (x.DescriptiveMarksGrace ?? 0)),
                ProjectMarks = Marks(marks, x => x.ProjectMarks),
                EaMarksRetake = Marks(retake, x => x.EaMarks + (x.EaMarksGrace ?? 0)),
                ObjectiveMarksRetake = Marks(retake, x => x.ObjectiveMarks + (x.ObjectiveMarksGrace ?? 0)),
                DescriptiveMarksRetake = Marks(retake, x => x.DescriptiveMarks + (x.DescriptiveMarksGrace ?? 0)),
                ProjectMarksRetake = Marks(retake, x => x.ProjectMarks),
                SpotMarks = Marks(marks, x => x.SpotExaminationMarksEntry != null ? x.SpotExaminationMarksEntry.SpotMarks : 0),
                MidtermEaMarks = Marks(marks, x => x.MidtermEaMarks),
                MidtermObjectiveMarks = Marks(marks, x => x.MidtermObjectiveMarks),
                MidtermDescriptiveMarks = Marks(marks, x => x.DescriptiveMidTerm),
                MidtermProjectMarks = Marks(marks, x => x.ProjectMidTerm),
                ResultStatus = last != null ? last.ResultStatus : RESULT_ABSENT,

                TotalPresent = attendances.Count(da => !ABSENT_ATTENDANCE_STATUSES.Contains(da.AttendanceStatus)),
                TotalAbsent = attendances.Count(da => ABSENT_ATTENDANCE_STATUSES.Contains(da.AttendanceStatus)),
                TotalLeave = attendances.Count(da => da.AttendanceStatus == LEAVE_ATTENDANCE_STATUS),
                ExamDateRetake = retake != null ? retake.BatchExamination.ExamDate : (DateTime?)null,
                ExamDateAbsent = absent != null ? absent.BatchExamination.ExamDate : (DateTime?)null,
                ExamDateSpecial = special != null ? special.BatchExamination.ExamDate : (DateTime?)null,

                WithdrawlDate = withdrawl != null ? withdrawl.WithDrawlDate : (DateTime?)null,
                WithdrawlCause = withdrawl != null ? withdrawl.WithDrawlCause : 0,
                TransferToBatchNo = transferTo != null ? transferTo.ToTraineeBatch.Batch.BatchNo : null,
                TransferFromBatchNo = transferFrom != null ? transferFrom.FromTraineeBatch.Batch.BatchNo : null,
                TransferDate = transfer != null ? transfer.TransferDate : (DateTime?)null,

                EaMarksSpecial = Marks(special, x => x.EaMarks + (x.EaMarksGrace ?? 0)),
                ObjectiveMarksSpecial = Marks(special, x => x.ObjectiveMarks + (x.ObjectiveMarksGrace ?? 0)),
                DescriptiveMarksSpecial = Marks(special, x => x.DescriptiveMarks + (x.DescriptiveMarksGrace ?? 0)),
                ProjectMarksSpecial = Marks(special, x => x.ProjectMarks),

                ExaminationDate = batchExamination != null ? batchExamination.ExamDate : DateTime.MinValue,
                ExaminationYear = batchExamination != null && batchExamination.ExamYear.HasValue ? batchExamination.ExamYear.Value : courseExamination.ExamYear,
                ExaminationMonth = batchExamination != null && batchExamination.ExamMonth.HasValue ? batchExamination.ExamMonth.Value : courseExamination.ExamMonth,
                EvidencePassMarks = courseExamination.EvidencePassMarks,
                ObjectivePassMarks = courseExamination.ObjectivePassMarks,
                DescriptivePassMarks = courseExamination.DescriptivePassMarks,
                ProjectPassMarks = courseExamination.ProjectPassMarks,
                IsEvidenceMarks = courseExamination.IsEvidenceMarks,
                IsObjectiveMarks = courseExamination.IsObjectiveMarks,
                IsDescriptiveMarks = courseExamination.IsDescriptiveMarks,
                IsProjectMarks = courseExamination.IsProjectMarks,
                IsMarksAllocation = courseExamination.IsMarksAllocation
            };
        }

        /// <summary>
        /// The examination each batch sat in the window of its classes (FindExaminationNo), with
        /// the attendance of those classes. The first batch with an examination gives the header
        /// and the trainees of the others are added to it; null when no batch has one.
        /// </summary>
        private ExaminationAttendance GetExaminationByClassSchedule(int[] batchId, Func<int, List<ClassSchedule>> classSchedulesOf)
        {
            // A batch with no classes in the window, or with no course examination found for it,
            // is skipped and adds no rows.
            ExaminationAttendance examinationAttendance = null;
            foreach (int id in batchId)
            {
                List<ClassSchedule> classSchedules = classSchedulesOf(id);
                if (!classSchedules.Any())
                    continue;
                // The window runs from the first to the last class date, because the list is
                // sorted by ActualDate. The same classes are the ones whose attendance is counted.
                CourseExamination courseExamination = courseExaminationRepository.GetById(
                    Convert.ToInt32(FindExaminationNo(id, classSchedules.First().ActualDate.Value, classSchedules.Last().ActualDate.Value)));
                if (courseExamination == null)
                    continue;

                // Each batch is read with all its trainees (traineeId 0) and one course
                // examination, which may differ from batch to batch.
                ExaminationAttendance batchAttendance = GetExaminationAttendance(batchRepository.GetById(id), courseExamination,
                    new List<CourseExamination> { courseExamination }, 0, classSchedules);
                // Header fields, TotalClassCount included, come from the first batch that
                // qualifies; later batches only add rows. For example, batch A with 10 classes and
                // batch B with 12 give TotalClassCount 10 and the rows of both.
                if (examinationAttendance == null)
                    examinationAttendance = batchAttendance;
                else
                    examinationAttendance.TraineeExaminationAttendances.AddRange(batchAttendance.TraineeExaminationAttendances);
            }
            return examinationAttendance;
        }

        /// <summary>
        /// One row per trainee (traineeId 0 takes all) and course examination of the batch
        /// (courseExaminationId 0 takes all) that has an original sitting: its marks and result,
        /// the absent and re-take sittings beside it, and the last class the trainee attended.
        /// </summary>
        private List<TraineeExaminationWithMarks> GetTraineesExaminationStatus(int batchId, int courseExaminationId, int traineeId)
        {
            int[] absentStatuses = ABSENT_ATTENDANCE_STATUSES;
            // Finds the last date each trainee batch attended a class, skipping absent and
            // incomplete days, as a grouped maximum in SQL. A trainee with no such class has no
            // group and later gets null, since ActualDate is nullable.
            var lastClasses = dailyAttendanceRepository.Table
                .Where(da => !da.Deleted && da.TraineeBatch.BatchId == batchId && !absentStatuses.Contains(da.AttendanceStatus))
                .GroupBy(da => da.TraineeBatchId)
                .Select(g => new { TraineeBatchId = g.Key, LastClass = g.Max(da => da.ClassSchedule.ActualDate) })
                .ToList();

            var rows = new List<TraineeExaminationWithMarks>();
            // The groups are per trainee batch and course examination, so each holds one trainee's
            // sittings of one examination. A group without an original sitting, such as one
            // holding only a mid-monthly entry, gives no row.
            foreach (var sittings in GetMarksEntries(batchId, courseExaminationId)
                .Where(x => traineeId == 0 || x.TraineeBatch.TraineeId == traineeId)
                .GroupBy(x => new { x.TraineeBatchId, x.BatchExamination.CourseExaminationId }))
            {
                ExaminationMarksEntry original = Sitting(sittings, ExaminationMarksEntry.ExaminationTypeE.ORIGINAL);
                if (original == null)
                    continue;
                ExaminationMarksEntry absent = Sitting(sittings, ExaminationMarksEntry.ExaminationTypeE.ABSENT);
                ExaminationMarksEntry retake = Sitting(sittings, ExaminationMarksEntry.ExaminationTypeE.RETAKE);
                // The main sitting fields are taken from the original. Marks are copied raw with
                // their grace kept separate, unlike the summed marks in the attendance report. The
                // absent and re-take columns stay null when that sitting is missing.
                BatchExamination batchExamination = original.BatchExamination;

                rows.Add(new TraineeExaminationWithMarks
                {
                    Id = original.Id,
                    CourseExaminationId = batchExamination.CourseExaminationId,
                    BatchId = batchExamination.BatchId,
                    ExamMonth = batchExamination.ExamMonth,
                    ExamYear = batchExamination.ExamYear,
                    ExamType = batchExamination.ExamType,
                    ExamModule = batchExamination.ExamModule,
                    ExamDate = batchExamination.ExamDate,
                    EvidanceExamDate = batchExamination.EvidanceExamDate,
                    PublishedDate = batchExamination.PublishedDate,

                    AbsentExamType = absent != null ? absent.BatchExamination.ExamType : (int?)null,
                    AbsentExamModule = absent != null ? absent.BatchExamination.ExamModule : null,
                    AbsentExamDate = absent != null ? absent.BatchExamination.ExamDate : (DateTime?)null,
                    AbsentEvidanceExamDate = absent != null ? absent.BatchExamination.EvidanceExamDate : (DateTime?)null,
                    AbsentPublishedDate = absent != null ? absent.BatchExamination.PublishedDate : null,

                    RetakeExamType = retake != null ? retake.BatchExamination.ExamType : (int?)null,
                    RetakeExamModule = retake != null ? retake.BatchExamination.ExamModule : null,
                    RetakeExamDate = retake != null ? retake.BatchExamination.ExamDate : (DateTime?)null,
                    RetakeEvidanceExamDate = retake != null ? retake.BatchExamination.EvidanceExamDate : (DateTime?)null,
                    RetakePublishedDate = retake != null ? retake.BatchExamination.PublishedDate : null,

                    BatchExaminationId = original.BatchExaminationId,
                    BatchExamination = batchExamination,
                    TraineeBatchId = original.TraineeBatchId,
                    TraineeBatch = original.TraineeBatch,

                    EaMarks = original.EaMarks,
                    EaMarksGrace = original.EaMarksGrace,
                    ObjectiveMarks = original.ObjectiveMarks,
                    ObjectiveMarksGrace = original.ObjectiveMarksGrace,
                    DescriptiveMarks = original.DescriptiveMarks,
                    DescriptiveMarksGrace = original.DescriptiveMarksGrace,
                    ResultStatus = original.ResultStatus,

                    AbsentEaMarks = absent != null ? absent.EaMarks : (decimal?)null,
                    AbsentEaMarksGrace = absent != null ? absent.EaMarksGrace : null,
                    AbsentObjectiveMarks = absent != null ? absent.ObjectiveMarks : (decimal?)null,
                    AbsentObjectiveMarksGrace = absent != null ? absent.ObjectiveMarksGrace : null,
                    AbsentDescriptiveMarks = absent != null ? absent.DescriptiveMarks : (decimal?)null,
                    AbsentDescriptiveMarksGrace = absent != null ? absent.DescriptiveMarksGrace : null,
                    AbsentResultStatus = absent != null ? absent.ResultStatus : (int?)null,

                    RetakeEaMarks = retake != null ? retake.EaMarks : (decimal?)null,
                    RetakeEaMarksGrace = retake != null ? retake.EaMarksGrace : null,
                    RetakeObjectiveMarks = retake != null ? retake.ObjectiveMarks : (decimal?)null,
                    RetakeObjectiveMarksGrace = retake != null ? retake.ObjectiveMarksGrace : null,
                    RetakeDescriptiveMarks = retake != null ? retake.DescriptiveMarks : (decimal?)null,
                    RetakeDescriptiveMarksGrace = retake != null ? retake.DescriptiveMarksGrace : null,
                    RetakeResultStatus = retake != null ? retake.ResultStatus : (int?)null,

                    LastClassAttendance = lastClasses.Where(x => x.TraineeBatchId == original.TraineeBatchId).Select(x => x.LastClass).FirstOrDefault(),
                    Deleted = original.Deleted,
                    DeleteDate = original.DeleteDate
                });
            }
            // Sorted in memory by TraineeNo and then by the original sitting's date.
            return rows.OrderBy(x => x.TraineeBatch.Trainee.TraineeNo).ThenBy(x => x.ExamDate).ToList();
        }

        #endregion

        #region Public Methods

        public List<BRARERIX.Entity.Examination.BatchExamination> GetAll()
        {
            // Loads every sitting, deleted ones included, into memory.
            return batchExaminationRepository.GetAll().ToList();
        }

        public BRARERIX.Entity.Examination.BatchExamination GetById(int id)
        {
            // Id 0 returns null without reading the repository.
            if (id == 0)
                return null;
            return batchExaminationRepository.GetById(id);
        }

        public void Insert(BRARERIX.Entity.Examination.BatchExamination model)
        {
            if (model == null)
                throw new ArgumentNullException("BatchExamination");
            batchExaminationRepository.Insert(model);
        }

        public void Update(BRARERIX.Entity.Examination.BatchExamination model)
        {
            if (model == null)
                throw new ArgumentNullException("BatchExamination");
            batchExaminationRepository.Update(model);
        }

        public void Delete(BRARERIX.Entity.Examination.BatchExamination model)
        {
            if (model == null)
                throw new ArgumentNullException("BatchExamination");
            batchExaminationRepository.Update(model);
        }

        /// <summary>
        /// Both branches load the batch, its round course and course, the provider and the course
        /// examination, and include adds the marks entries. The predicate runs in the database, and
        /// the caller may compose more before enumerating.
        /// </summary>
        public IQueryable<BRARERIX.Entity.Examination.BatchExamination> Search(System.Linq.Expressions.Expression<Func<BRARERIX.Entity.Examination.BatchExamination, bool>> predicate, bool include = false)
        {
            if (include)
            {
                return batchExaminationRepository.Table
                    .Include(x => x.Batch)
                    .Include(x => x.Batch.RoundCourse)
                    .Include(x => x.Batch.RoundCourse.Course)
                    .Include(x => x.Batch.TrainingServiceProvider)
                    .Include(x => x.CourseExamination)
                    .Include(x => x.ExaminationMarksEntries)
                    .Where(predicate);
            }
            return batchExaminationRepository.Table
                .Include(x => x.Batch)
                .Include(x => x.Batch.RoundCourse)
                .Include(x => x.Batch.RoundCourse.Course)
                .Include(x => x.Batch.TrainingServiceProvider)
                .Include(x => x.CourseExamination)
                .Where(predicate);
        }

        public BRARERIX.Entity.Examination.BatchExamination GetBatchExaminationMarksDetails(int batchId, int couresExaminationId, int examType)
        {
            // Users in the TSP role see a sitting only once PublishedDate is set, while other
            // users see unpublished ones too. HttpContext.Current must be set, so this works only
            // inside a web request.
            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                return Search(be => be.Deleted != true && be.BatchId == batchId && be.CourseExaminationId == couresExaminationId && be.ExamType == examType && be.PublishedDate != null, true).FirstOrDefault();
            }
            return Search(be => be.Deleted != true && be.BatchId == batchId && be.CourseExaminationId == couresExaminationId && be.ExamType == examType, true).FirstOrDefault();
        }

        public List<BRARERIX.Entity.Examination.BatchExamination> GetBatchExaminations(int id, string idType)
        {
            // Only an exact, case-sensitive "Round" treats id as a round id, and that branch also
            // loads marks entries. Any other idType, null included, treats id as a course id.
            if (idType == "Round")
                return Search(be => be.Deleted != true && be.CourseExamination.RoundCourse.RoundId == id).Include(x => x.ExaminationMarksEntries).ToList();
            else
                return Search(be => be.Deleted != true && be.CourseExamination.RoundCourse.CourseId == id).ToList();
        }

        /// <summary>
        /// Returns the held classes after the first completedHours' worth of full sessions, with no
        /// upper bound. For example, 3-hour sessions with completedHours 12 skip 4 classes, and
        /// 13.5 gives 4.5, which rounds to even, so also 4.
        /// </summary>
        public List<BRARERIX.Entity.Schedule.ClassSchedule> GetClassSchedules(int batchId, decimal completedHours)
        {
            BRARERIX.Entity.RoundReference.RoundCourse roundCourse = GetRoundCourse(batchId);
            decimal classSessionHours = roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;
            int classCount = Convert.ToInt32(completedHours / classSessionHours);
            return classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate != null).OrderBy(css => css.ActualDate).Skip(classCount).ToList();            
        }

        /// <summary>
        /// Loads the batch by id and reads its RoundCourse. The callers need it for session hours
        /// and, for Computer Fundamentals, for the course outline.
        /// </summary>
        private BRARERIX.Entity.RoundReference.RoundCourse GetRoundCourse(int id)
        {
            return batchRepository.GetById(id).RoundCourse;
        }

        public IQueryable<BRARERIX.Entity.Examination.BatchExamination> ExaminationToBePublished()
        {
            // Sittings with no PublishedDate, returned as a query that runs only when the caller
            // enumerates it.
            return batchExaminationRepository.Table.Where(batchExamination => batchExamination.PublishedDate == null);
        }

        /// <summary>
        /// Builds a notice that a result is ready and sends it at once through SmtpClient, unlike
        /// ExaminationPublishMail, which only saves a log.
        /// </summary>
        public void ExaminationPublishMailNotification(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate,string Organization,string examType)
        {
            var subject = string.Format("[exam] {0} Exam [{1}-{2}, Batch: {3}] Result is ready to be published.", examType, examMonth, examYear, batchNo);
            // The signature name is the text before the first '<'. A sender of the form Name
            // <address> gives the name with its trailing space, and a bare address gives the whole
            // address.
            var fromName = sender.Split(new char[] { '<' })[0];
            StringBuilder bodyBuilder = new StringBuilder();
            bodyBuilder.Append("Date: ").Append(publishDate).Append("<br /><br />");
            bodyBuilder.Append("Dear PA,").Append("<br />");
            bodyBuilder.AppendFormat("Please log into the PIS to publish {0} Assessment Result of Exam Month: <b>{1}-{2}</b>, Batch ID: <b>{3}</b>.", examType, examMonth, examYear, batchNo).Append("<br /><br /><br />");

            bodyBuilder.Append("Kind Regards,").Append("<br />");
            bodyBuilder.Append(fromName).Append("<br />");
            bodyBuilder.Append("<br/>").Append("Bluefield Advisory Group").Append("<br />");
            bodyBuilder.Append(Organization).Append("<br />");
            bodyBuilder.Append("IT Scholarship Programme").Append("<br />");
            // The SMTP host and credentials come from the application's mail settings in config,
            // not from this method.
            // The sender and every To and Cc entry are parsed by MailAddress, so a badly formed
            // address throws before sending.
            using (SmtpClient smtp = new SmtpClient())
            using (MailMessage mailMessage = new MailMessage { From = new MailAddress(sender) })
            {
                // to must not be null, because the foreach would throw; cc may be null and is then
                // skipped.
                foreach (string t in to)
                {
                    mailMessage.To.Add(t);
                }
                mailMessage.Subject = subject;
                mailMessage.Body = bodyBuilder.ToString();
                mailMessage.IsBodyHtml = true;
                if (cc != null)
                {
                    foreach (string c in cc)
                    {
                        mailMessage.CC.Add(c);
                    }
                }
                // Send blocks until the server accepts the message or an SmtpException is thrown,
                // and the using blocks dispose the client and message either way.
                smtp.Send(mailMessage);
            }
        }

        /// <summary>
        /// Builds the published-results mail and saves it as an EmailLog for the training service
        /// provider; nothing is sent by this method itself.
        /// </summary>
        public void ExaminationPublishMail(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate, string examinationMarks, string Organization,int? examType, int courseType, string UserName)
        {
            // CF courses get the Computer Fundamentals title whatever examType is, and other
            // courses get Mid-Monthly or Monthly. The tag is empty for null or an original, "
            // [Re-take] " or " [Absent] " for those types, and empty for any other. For example, a
            // non-CF re-take gives "[exam] Monthly Assessment  [Re-take]  Records of Batch: ..."
            // with the tag's own spaces doubled.
            var subject = string.Format((courseType != (int)BRARERIX.Entity.RoundReference.CourseType.CF) ? (examType == (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY ? "[exam] Mid-Monthly Assessment {0} Records of Batch: {1}, {2}-{3}" : "[exam] Monthly Assessment {0} Records of Batch: {1}, {2}-{3}") : "[exam] Computer Fundamentals Assessment {0} Records of Batch: {1}, {2}-{3}", (examType == null || examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL) ? "" : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.RETAKE) ? " [Re-take] " : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ABSENT) ? " [Absent] " : "", batchNo, examMonth, examYear);
            var fromName = sender.Split(new char[] { '<' })[0];
            StringBuilder bodyBuilder = new StringBuilder();
            bodyBuilder.Append("Date: ").Append(publishDate).Append("<br />").Append("<br />");
            bodyBuilder.AppendLine("Dear Contact(s),").Append("<br />");

            // Monthly Assessment
            if (courseType != (int)BRARERIX.Entity.RoundReference.CourseType.CF && examType != (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY)
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Monthly Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL) ? "" : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.RETAKE) ? " [Re-take] " : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ABSENT) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }

                // Mid-Monthly Assessment
            else if (courseType != (int)BRARERIX.Entity.RoundReference.CourseType.CF &&
                     examType == (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY)
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Mid-Monthly Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL) ? "" : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.RETAKE) ? " [Re-take] " : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ABSENT) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }
                // Computer Fundamentals Assessment
            else
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Computer Fundamentals Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL) ? "" : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.RETAKE) ? " [Re-take] " : (examType.Value == (int)ExaminationMarksEntry.ExaminationTypeE.ABSENT) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }

            // examinationMarks goes in unchanged, so the caller must pass it already formatted as
            // HTML.
            bodyBuilder.Append(examinationMarks);
            bodyBuilder.Append("<br />").Append("<br />").AppendLine();

            bodyBuilder.AppendLine("Kind Regards,").Append("<br />");
            bodyBuilder.AppendLine(fromName.ToUpper()).Append("<br />");
            bodyBuilder.AppendLine("Program Officer (IT),").Append("<br />");
            bodyBuilder.AppendLine(Organization).Append("<br />");
            bodyBuilder.AppendLine().Append("<br />");
            bodyBuilder.AppendLine().Append("<br />");

            // DateTime.Now is already local time, so ToLocalTime leaves it unchanged. UserId casts
            // the provider key of the user found by name to Guid, and a key of another type makes
            // the cast throw.
            BRARERIX.Entity.Transaction.EmailLog emailLog = new BRARERIX.Entity.Transaction.EmailLog()
            {
                EntityTypeId = BRARERIX.Entity.Transaction.EmailLogResult.EmailLogEntityType.TrainingServiceProvider,
                CreateDate = DateTime.Now.ToLocalTime(),
                Subject = subject,
                ToAddress = string.Join(",", to),
                FromAddress = sender,
                CcAddress = cc != null ? string.Join(",", cc) : null,
                MailBody = bodyBuilder.ToString(),
                UserId = (Guid)_userService.Get(UserName).ProviderUserKey
            };
            // Saving this log is the method's only effect.
            _mailService.SaveMailLog(emailLog);
        }

        /// <summary>
        /// Covers the trainee's entries in any batch, including batches left by transfer, with
        /// mid-monthly entries included.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineeExamination(int traineeId)
        {
            // Every sitting of the trainee in any batch, oldest first.
            return examinationMarksEntryRepository.Table
                .Include(x => x.BatchExamination)
                .Include(x => x.BatchExamination.Batch)
                .Include(x => x.BatchExamination.CourseExamination)
                .Include(x => x.SpotExaminationMarksEntry)
                .Where(x => !x.Deleted && !x.BatchExamination.Deleted && x.TraineeBatch.TraineeId == traineeId)
                .OrderBy(x => x.BatchExamination.ExamDate)
                .ToList();
        }

        /// <summary>
        /// The window counts every class as one full session of the course's hours.
        /// </summary>
        public ExaminationAttendance GetExaminationByClassSchedule(int[] batchId, decimal fromHours, decimal toHours)
        {
            return GetExaminationByClassSchedule(batchId, id => GetClassSchedules(id, fromHours, toHours));
        }

        /// <summary>
        /// The window counts each class by its line of the Computer Fundamentals outline.
        /// </summary>
        public ExaminationAttendance GetCfExaminationByClassSchedule(int[] batchId, decimal fromHours, decimal toHours)
        {
            return GetExaminationByClassSchedule(batchId, id => GetCfClassSchedules(id, fromHours, toHours));
        }

        /// <summary>
        /// Each trainee's result in each course examination of the round's courses of that type
        /// (batchId 0 takes every batch): the entry of the trainee's last sitting.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineeExaminationStatus(int RoundId, int CourseType, int batchId)
        {
            // ToList runs the query before grouping because LastSitting is ordinary C# that the
            // query provider cannot translate. Groups with only mid-monthly entries give null and
            // are dropped, and batchId 0 drops the batch filter. Results are sorted by batch,
            // examination and trainee.
            return examinationMarksEntryRepository.Table
                .Include(x => x.BatchExamination)
                .Include(x => x.BatchExamination.Batch)
                .Include(x => x.BatchExamination.CourseExamination)
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Where(x => !x.Deleted && !x.BatchExamination.Deleted
                    && x.BatchExamination.Batch.RoundCourse.RoundId == RoundId
                    && x.BatchExamination.Batch.RoundCourse.Course.CourseType == CourseType
                    && (batchId == 0 || x.BatchExamination.BatchId == batchId))
                .ToList()
                .GroupBy(x => new { x.TraineeBatchId, x.BatchExamination.CourseExaminationId })
                .Select(sittings => LastSitting(sittings))
                .Where(x => x != null)
                .OrderBy(x => x.BatchExamination.Batch.BatchNo)
                .ThenBy(x => x.BatchExamination.CourseExamination.ExamShortNo)
                .ThenBy(x => x.TraineeBatch.Trainee.TraineeNo)
                .ToList();
        }

        public List<ExaminationMarksEntry> GetTraineesForOriginalExamination(int batchId, int courseExaminationId)
        {
            // Every trainee of the batch sits the original examination.
            return GetTraineesForExamination(batchId, courseExaminationId, ExaminationMarksEntry.ExaminationTypeE.ORIGINAL, entries => true);
        }

        /// <summary>
        /// A trainee whose original was passed or absent is left out, and so is one with no
        /// original entry.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineesForRetakeExamination(int batchId, int courseExaminationId)
        {
            // Those who failed the original sit the re-take.
            return GetTraineesForExamination(batchId, courseExaminationId, ExaminationMarksEntry.ExaminationTypeE.RETAKE,
                entries => entries.Any(x => x.BatchExamination.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL && x.ResultStatus == RESULT_FAILED));
        }

        /// <summary>
        /// Trainees who failed the original go to the re-take list instead.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineesForAbsentExamination(int batchId, int courseExaminationId)
        {
            // Those who were absent from the original sit the absent examination.
            return GetTraineesForExamination(batchId, courseExaminationId, ExaminationMarksEntry.ExaminationTypeE.ABSENT,
                entries => entries.Any(x => x.BatchExamination.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL && x.ResultStatus == RESULT_ABSENT));
        }

        /// <summary>
        /// Not a sitting: the entry of each trainee of the batch whose last sitting was failed.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineesForFailedExamination(int batchId, int courseExaminationId)
        {
            // Trainees with no sitting, or only mid-monthly entries, give null and are dropped;
            // withdrawn and transferred-out trainees are not looked at. For example, a failed
            // original followed by a passed re-take gives the re-take, which passed, so that
            // trainee has no row.
            List<ExaminationMarksEntry> marksEntries = GetMarksEntries(batchId, courseExaminationId);
            return GetExaminationTrainees(batchId)
                .Select(traineeBatch => LastSitting(marksEntries.Where(x => x.TraineeBatchId == traineeBatch.Id)))
                .Where(x => x != null && x.ResultStatus == RESULT_FAILED)
                .ToList();
        }

        /// <summary>
        /// Any status other than passed qualifies, so being absent from the re-take counts as well.
        /// Failing only the original does not.
        /// </summary>
        public List<ExaminationMarksEntry> GetTraineesForSpecialExamination(int batchId, int courseExaminationId)
        {
            // Those who did not pass their second sitting, the re-take or the absent examination,
            // sit the special examination.
            return GetTraineesForExamination(batchId, courseExaminationId, ExaminationMarksEntry.ExaminationTypeE.SPECIAL,
                entries => entries.Any(x => (x.BatchExamination.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.RETAKE
                    || x.BatchExamination.ExamType == (int)ExaminationMarksEntry.ExaminationTypeE.ABSENT) && x.ResultStatus != RESULT_PASSED));
        }

        /// <summary>
        /// The batch's trainees (traineeId 0 takes all) in one course examination, with the
        /// attendance of the classes held up to its original sitting. With allCourse, every
        /// examination of the batch's course has its rows and every class held counts.
        /// </summary>
        public ExaminationAttendance GetExaminationByCourseExaminationId(int batchId, int courseExaminationId, int traineeId, bool allCourse = false)
        {
            Batch batch = batchRepository.GetById(batchId);
            CourseExamination courseExamination = courseExaminationRepository.GetById(courseExaminationId);
            // Without allCourse, the list holds just the requested examination, deleted or not.
            // With allCourse, it holds every undeleted examination of the batch's round course,
            // ordered by ExamShortNo.
            List<CourseExamination> courseExaminations = courseExaminationRepository.Table
                .Where(ce => allCourse ? !ce.Deleted && ce.RoundCourseId == batch.RoundCourseId : ce.Id == courseExaminationId)
                .OrderBy(ce => ce.ExamShortNo).ToList();

            int original = (int)ExaminationMarksEntry.ExaminationTypeE.ORIGINAL;
            // examDate stays null with allCourse or when the batch has no original sitting, and
            // then every held class counts. For example, an original on day 20 keeps the classes
            // dated up to and including that day and time.
            DateTime? examDate = allCourse ? null : batchExaminationRepository.Table
                .Where(be => !be.Deleted && be.BatchId == batchId && be.CourseExaminationId == courseExaminationId && be.ExamType == original)
                .Select(be => (DateTime?)be.ExamDate).FirstOrDefault();
            List<ClassSchedule> classSchedules = classScheduleRepository
                .Search(css => css.BatchId == batchId && !css.Deleted && css.ActualDate != null && (examDate == null || css.ActualDate <= examDate))
                .OrderBy(css => css.ActualDate).ToList();

            return GetExaminationAttendance(batch, courseExamination, courseExaminations, traineeId, classSchedules);
        }

        /// <summary>
        /// Every examination of the trainee's current batch (else the latest one), with the
        /// attendance of the whole course; null for a trainee in no batch.
        /// </summary>
        public ExaminationAttendance GetExaminationByTraineeId(int traineeId)
        {
            // A descending sort on CurrentBatch puts true first, and among equals the highest Id
            // wins. A trainee never marked current therefore gets the latest trainee batch.
            TraineeBatch traineeBatch = traineeBatchRepository.Table
                .Where(tb => tb.TraineeId == traineeId && !tb.Deleted)
                .OrderByDescending(tb => tb.CurrentBatch).ThenByDescending(tb => tb.Id).FirstOrDefault();
            if (traineeBatch == null)
                return null;
            // Course examination 0 with allCourse gives every examination of that batch's course,
            // in rows for this trainee only.
            return GetExaminationByCourseExaminationId(traineeBatch.BatchId, 0, traineeId, true);
        }

        public List<TraineeExaminationWithMarks> GetTraineesExaminationStatusByCourse(int courseExaminationId, int batchId)
        {
            // The helper takes batchId first, so the two arguments swap places here.
            return GetTraineesExaminationStatus(batchId, courseExaminationId, 0);
        }

        public List<TraineeExaminationWithMarks> GetTraineesExaminationStatusByTrainee(int batchId, int traineeId = 0)
        {
            // Every examination of the batch; trainee 0 takes every trainee.
            return GetTraineesExaminationStatus(batchId, 0, traineeId);
        }

        #endregion

    }
}
