using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Service.Mail;
using MvcMembership;

namespace BRARERIX.Service.Examination
{
    public class BatchExaminationService : IBatchExaminationService
    {
        #region Constant
        /// <summary>
        /// This cache key is not read by any member of this class.
        /// </summary>
        private const string All_BATCH_EXAMINATION_KEY = "brarerix.all.batchexamination";

        #endregion

        #region Fields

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
        /// Returns the CourseExamination id, as a string, for the batch's type 0 exam that fits the
        /// window, or "0" when none fits. The caller must treat "0" as "no exam found".
        /// </summary>
        private string FindExaminationNo(int batchId, DateTime startDate, DateTime endDate)
        {
            var examinationNo = (from batchExamination in batchExaminationRepository.Table
                                 join courseExamination in courseExaminationRepository.Table
                                     on batchExamination.CourseExaminationId equals courseExamination.Id

                                 where (batchExamination.BatchId == batchId && batchExamination.ExamType == 0
                                        && batchExamination.ExamDate <= endDate)
                                 orderby batchExamination.ExamDate descending
                                 select new
                                 {
                                     courseExamination.Id,
                                     batchExamination.ExamDate
                                 });

            if (examinationNo.Any(x => x.ExamDate <= endDate))
            {
                // Holds only when an exam with type 0 falls on or before endDate: the latest such
                // exam gives the number. Because the query already keeps only ExamDate <= endDate,
                // this branch runs whenever the query returns any row.
                return examinationNo.OrderByDescending(x => x.ExamDate).Where(x => x.ExamDate <= endDate).ToList().FirstOrDefault().Id.ToString();
            }

            // Reached only when no type 0 exam is dated on or before endDate. The query was
            // already cut at endDate, so this list is empty in that case and the method returns
            // "0".
            var listVal = examinationNo.Where(x => x.ExamDate >= startDate).ToList();

            if (listVal.Any())
            {
                // The list keeps the query's order, newest first, so LastOrDefault picks the
                // earliest exam on or after startDate.
                return listVal.LastOrDefault().Id.ToString();
            }
            return "0";
        }

        #endregion

        #region Public Methods

        public List<BRARERIX.Entity.Examination.BatchExamination> GetAll()
        {
            return batchExaminationRepository.GetAll().ToList();
        }

        public BRARERIX.Entity.Examination.BatchExamination GetById(int id)
        {
            // Id 0 is treated as "no record" and returns null without a repository call.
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
            // This calls Update, not a physical delete. The caller is expected to set the
            // soft-delete flag on the model before passing it in.
            batchExaminationRepository.Update(model);
        }

        public IQueryable<BRARERIX.Entity.Examination.BatchExamination> Search(System.Linq.Expressions.Expression<Func<BRARERIX.Entity.Examination.BatchExamination, bool>> predicate, bool include = false)
        {
            // Both branches load the same batch, round course, course, provider and course-exam
            // navigation properties. The flag only adds marks entries.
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
            // TSP users may see an exam only after it is published. Every other role also sees
            // unpublished exams with the same batch, exam and type.
            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                // The include flag is set so ExaminationMarksEntries load along with the batch,
                // course and provider details.
                return Search(be => be.Deleted != true && be.BatchId == batchId && be.CourseExaminationId == couresExaminationId && be.ExamType == examType && be.PublishedDate != null, true).FirstOrDefault();
            }
            return Search(be => be.Deleted != true && be.BatchId == batchId && be.CourseExaminationId == couresExaminationId && be.ExamType == examType, true).FirstOrDefault();
        }

        public List<BRARERIX.Entity.Examination.BatchExamination> GetBatchExaminations(int id, string idType)
        {
            // The match on "Round" is exact and case-sensitive. Any other idType, including null,
            // filters by CourseId instead.
            if (idType == "Round")
                return Search(be => be.Deleted != true && be.CourseExamination.RoundCourse.RoundId == id).Include(x => x.ExaminationMarksEntries).ToList();
            else
                return Search(be => be.Deleted != true && be.CourseExamination.RoundCourse.CourseId == id).ToList();
        }

        /// <summary>
        /// Lists the batch's dated class schedules that remain after completedHours. If the batch
        /// id does not resolve to a batch, GetRoundCourse fails before any schedule is read.
        /// </summary>
        public List<BRARERIX.Entity.Schedule.ClassSchedule> GetClassSchedules(int batchId, decimal completedHours)
        {
            BRARERIX.Entity.RoundReference.RoundCourse roundCourse = GetRoundCourse(batchId);
            decimal contractHour = roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;
            // Completed hours are turned into a count of classes already held. For example, 10
            // contact hours plus 2 hands-on hours give 12 hours per class, and 30 completed hours
            // give 30 / 12 = 2.5. Convert.ToInt32 rounds half to even, so this becomes 2, and 42 /
            // 12 = 3.5 becomes 4. If both hour fields are zero, the division throws
            // DivideByZeroException.
            int classCount = Convert.ToInt32(completedHours / contractHour);
            // Only schedules with an ActualDate count. They are ordered by that date so that Skip
            // drops the classes that were held first, and the rest are the classes still left.
            return classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate != null).OrderBy(css => css.ActualDate).Skip(classCount).ToList();            
        }

        private BRARERIX.Entity.RoundReference.RoundCourse GetRoundCourse(int id)
        {
            return batchRepository.GetById(id).RoundCourse;
        }

        public IQueryable<BRARERIX.Entity.Examination.BatchExamination> ExaminationToBePublished()
        {
            // Unpublished means PublishedDate is null. The result is left as a query so callers
            // can add their own filters.
            return batchExaminationRepository.Table.Where(batchExamination => batchExamination.PublishedDate == null);
        }

        public void ExaminationPublishMailNotification(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate,string Organization,string examType)
        {
            var subject = string.Format("[exam] {0} Exam [{1}-{2}, Batch: {3}] Result is ready to be published.", examType, examMonth, examYear, batchNo);
            // The display name is the text before the first '<' in the sender. A plain address
            // with no '<' is used whole as the name.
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
            SmtpClient smtp = new SmtpClient();
            // The sender and every To and Cc entry are parsed by MailAddress, so a badly formed
            // address throws before sending.
            MailMessage mailMessage = new MailMessage { From = new MailAddress(sender) };
            foreach (string t in to)
            {
                mailMessage.To.Add(t);
            }
            mailMessage.Subject = subject;
            mailMessage.Body = bodyBuilder.ToString();
            mailMessage.IsBodyHtml = true;
            // Cc may be null, but To must not be: iterating a null array throws
            // NullReferenceException.
            if (cc != null)
            {
                foreach (string c in cc)
                {
                    mailMessage.CC.Add(c);
                }
            }
            // The notice is sent at once and is not written to the email log, unlike the result
            // mail below.
            smtp.Send(mailMessage);
        }

        /// <summary>
        /// Despite the name, nothing is sent from this method. It only builds the subject and body
        /// and hands them to SaveMailLog as an EmailLog tied to the training provider.
        /// </summary>
        public void ExaminationPublishMail(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate, string examinationMarks, string Organization,int? examType, int courseType, string UserName)
        {
            // Three subject templates are chosen by course type and exam type. Non-basic courses
            // use Mid-Monthly or Monthly, and basic courses always use Computer Fundamentals. The
            // marker slot gets " [Re-take] " for 1, " [Absent] " for 2, and nothing for null, 0 or
            // any other value.
            var subject = string.Format((courseType != (int)BRARERIX.Entity.RoundReference.RoundCourse.CourseTypeE.BasicCourse) ? (examType == (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY ? "[exam] Mid-Monthly Assessment {0} Records of Batch: {1}, {2}-{3}" : "[exam] Monthly Assessment {0} Records of Batch: {1}, {2}-{3}") : "[exam] Computer Fundamentals Assessment {0} Records of Batch: {1}, {2}-{3}", (examType == null || examType.Value == 0) ? "" : (examType.Value == 1) ? " [Re-take] " : (examType.Value == 2) ? " [Absent] " : "", batchNo, examMonth, examYear);
            var fromName = sender.Split(new char[] { '<' })[0];
            StringBuilder bodyBuilder = new StringBuilder();
            bodyBuilder.Append("Date: ").Append(publishDate).Append("<br />").Append("<br />");
            bodyBuilder.AppendLine("Dear Contact(s),").Append("<br />");

            // Monthly Assessment
            if (courseType != (int)BRARERIX.Entity.RoundReference.RoundCourse.CourseTypeE.BasicCourse && examType != (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY)
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Monthly Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == 0) ? "" : (examType.Value == 1) ? " [Re-take] " : (examType.Value == 2) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }

                // Mid-Monthly Assessment
            else if (courseType != (int)BRARERIX.Entity.RoundReference.RoundCourse.CourseTypeE.BasicCourse &&
                     examType == (int)BRARERIX.Entity.Examination.ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY)
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Mid-Monthly Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == 0) ? "" : (examType.Value == 1) ? " [Re-take] " : (examType.Value == 2) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }
                // Computer Fundamentals Assessment
            else
            {
                bodyBuilder.AppendLine().AppendFormat("Please find the performance records of the batch <b>{0}</b> in the Computer Fundamentals Assessment {1}: {2}-{3}, held on <b>{4}</b> as stated below. You are requested to communicate the results to the trainees.", batchNo, (examType == null || examType.Value == 0) ? "" : (examType.Value == 1) ? " [Re-take] " : (examType.Value == 2) ? " [Absent] " : "", examMonth, examYear, ExamDate).Append("<br />").Append("<br />");
            }

            // The marks are inserted as given into the HTML body, so the caller supplies them
            // already formatted as HTML.
            bodyBuilder.Append(examinationMarks);
            bodyBuilder.Append("<br />").Append("<br />").AppendLine();

            bodyBuilder.AppendLine("Kind Regards,").Append("<br />");
            bodyBuilder.AppendLine(fromName.ToUpper()).Append("<br />");
            bodyBuilder.AppendLine("Program Officer (IT),").Append("<br />");
            bodyBuilder.AppendLine(Organization).Append("<br />");
            bodyBuilder.AppendLine().Append("<br />");
            bodyBuilder.AppendLine().Append("<br />");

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
            _mailService.SaveMailLog(emailLog);
        }

        #endregion

    }
}
