/*
 * Sends and records email. Messages are first written as EmailLog rows through AccountActivation
 * or SaveMailLog; the parameterless SendMail later takes every row not yet marked Viewed, sends it
 * over SMTP through the overload that builds a MailMessage, and records success or failure on that
 * row. SendErrorMail then retries rows that carry a failure. Viewed therefore acts as the
 * processed flag, and SentNotSuccess together with ErrorLog as the failure marker. The class also
 * queries and stores career-hub mail logs with their trainees, and returns fixed sender and
 * recipient addresses.
 */
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Net.Mail;
using BRARERIX.Entity;
using BRARERIX.Entity.MailLog;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;

namespace BRARERIX.Service.Mail
{
    public class MailService : IMailService
    {
        private readonly IRepository<BRARERIX.Entity.MailLog.CareerHubMailLog> careerHubMailLogRepository;
        private readonly IRepository<BRARERIX.Entity.MailLog.CareerHubMailTrainee> careerHubMailTraineeRepository;
        private readonly IRepository<Trainee> traineeRepository;
        private readonly IRepository<TraineeBatch> traineeBatchRepository;
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<RoundCourse> roundCourseRepository;
        private readonly IRepository<BRARERIX.Entity.RoundReference.Course> courseRepository;
        private readonly IRepository<EmailLog> emailLogRepository;

        public MailService(IRepository<BRARERIX.Entity.MailLog.CareerHubMailLog> careerHubMailLogRepository,
            IRepository<BRARERIX.Entity.MailLog.CareerHubMailTrainee> careerHubMailTraineeRepository,
            IRepository<Trainee> traineeRepository,
            IRepository<TraineeBatch> traineeBatchRepository,
            IRepository<Batch> batchRepository,
            IRepository<RoundCourse> roundCourseRepository,
            IRepository<BRARERIX.Entity.RoundReference.Course> courseRepository,
            IRepository<EmailLog> emailLogRepository)
        {
            this.careerHubMailLogRepository = careerHubMailLogRepository;
            this.careerHubMailTraineeRepository = careerHubMailTraineeRepository;
            this.traineeRepository = traineeRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.batchRepository = batchRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.courseRepository = courseRepository;
            this.emailLogRepository = emailLogRepository;
        }

        /// <summary>
        /// Sends nothing itself: it only fills the subject from siteAddress, sets the entity type
        /// and queues the row for the parameterless SendMail. Addresses and body must already be
        /// set on the model.
        /// </summary>
        public void AccountActivation(EmailLog model, string siteAddress)
        {
            if (model == null)
            {
                throw new ArgumentNullException("EmailLog error");
            }
            var subject = string.Format("Account activation request from {0} Account", siteAddress);

            model.Subject = subject;
            model.EntityTypeId = 20;

            emailLogRepository.Insert(model);
        }

        public void SendMail(string sender, string[] to, string[] cc, string subject, string body)
        {
            // No host, port or credentials are set, so SmtpClient takes them from the
            // application's mail settings; client and message are both disposed whether sending
            // succeeds or throws.
            using (SmtpClient smtpClient = new SmtpClient())
            using (MailMessage message = new MailMessage { From = new MailAddress(sender) })
            {
                // to must not be null. Each entry is parsed by MailAddressCollection.Add, and an
                // empty or malformed entry throws, which the batch senders record as a failure.
                foreach (var item in to)
                {
                    message.To.Add(item);
                }
                message.Subject = subject;
                // The body is always sent as HTML.
                message.IsBodyHtml = true;
                message.Body = body;

                // Callers pass null for no copy recipients, which skips this loop.
                if (cc != null)
                {
                    foreach (var item in cc)
                    {
                        message.CC.Add(item);
                    }
                }
                smtpClient.Send(message);
            }
        }

        public void SendMail()
        {
            // The rows are materialised before the loop so each one can be updated while
            // iterating.
            var emailLogs = emailLogRepository.Search(x => x.Viewed == false).ToList();
            foreach (var item in emailLogs)
            {
                try
                {
                    // A comma-separated ToAddress gives one entry per address; an empty CcAddress
                    // becomes null so no CC is added.
                    string[] to = item.ToAddress.Split(',').ToArray();
                    string[] cc = string.IsNullOrEmpty(item.CcAddress) ? null : item.CcAddress.Split(',').ToArray();
                    SendMail(item.FromAddress, to, cc, item.Subject, item.MailBody);

                    // Setting Viewed on success keeps the row out of the next run's search.
                    item.Viewed = true;
                    item.ViewedDate = DateTime.UtcNow;
                    item.SentDate = DateTime.UtcNow;
                    emailLogRepository.Update(item);
                }
                catch (Exception ex)
                {
                    // A failure also sets Viewed, so this method does not pick the row up again;
                    // SentNotSuccess and ErrorLog leave it for SendErrorMail.
                    item.Viewed = true;
                    item.ViewedDate = DateTime.UtcNow;
                    item.SentNotSuccess = true;
                    item.SentDate = DateTime.UtcNow;
                    // The inner exception's message is used when present, otherwise the outer one.
                    // An empty result leaves the row outside SendErrorMail's filter, which
                    // requires a non-empty ErrorLog.
                    item.ErrorLog = ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message) ? ex.InnerException.Message : !string.IsNullOrEmpty(ex.Message) ? ex.Message : string.Empty;
                    emailLogRepository.Update(item);
                }
            }
        }

        public void SendErrorMail()
        {
            // Only failures created on or after this fixed cutoff are retried; older failed rows
            // stay as they are.
            var afterDate = new DateTime(2019, 10, 30);
            // A row qualifies only when all three hold. Viewed is not checked, since failed rows
            // already have it set.
            var emailLogs = emailLogRepository.Search(x => !string.IsNullOrEmpty(x.ErrorLog) && x.SentNotSuccess == true && x.CreateDate >= afterDate).ToList();
            foreach (var item in emailLogs)
            {
                try
                {
                    string[] to = item.ToAddress.Split(',').ToArray();
                    string[] cc = string.IsNullOrEmpty(item.CcAddress) ? null : item.CcAddress.Split(',').ToArray();
                    SendMail(item.FromAddress, to, cc, item.Subject, item.MailBody);

                    item.Viewed = true;
                    // Clearing ErrorLog and SentNotSuccess removes the row from the retry filter.
                    // A row that fails again keeps both set and is retried on every call.
                    item.ErrorLog = null;
                    item.SentNotSuccess = false;
                    item.ViewedDate = DateTime.UtcNow;
                    item.SentDate = DateTime.UtcNow;
                    emailLogRepository.Update(item);
                }
                catch (Exception ex)
                {
                    item.Viewed = true;
                    item.ViewedDate = DateTime.UtcNow;
                    item.SentNotSuccess = true;
                    item.SentDate = DateTime.UtcNow;
                    // Stores the inner exception's message when there is one, otherwise the
                    // outer message, so the row stays in the retry filter.
                    item.ErrorLog = ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message) ? ex.InnerException.Message : !string.IsNullOrEmpty(ex.Message) ? ex.Message : string.Empty;
                    emailLogRepository.Update(item);
                }
            }
        }

        public void SaveMailLog(EmailLog model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("EmailLog error");
            }
            emailLogRepository.Insert(model);
        }

        /// <summary>
        /// pageNo goes to PagedList unchanged, so it is one-based here, unlike
        /// DefaultLogger.GetAllLogs, which takes a zero-based index.
        /// </summary>
        public IPagedList<EmailLog> SearchEmailLog(int pageNo, int pageSize, Expression<Func<EmailLog, bool>> predicate = null)
        {
            var query = emailLogRepository.Table;
            if (predicate != null)
            {
                query = query.Where(predicate);
            }
            // Newest first. Entity Framework needs an ordered query before PagedList can skip and
            // take.
            query = query.OrderByDescending(x => x.CreateDate);
            return new PagedList<EmailLog>(query, pageNo, pageSize);
        }

        /// <summary>
        /// Same filter and order without paging; a null predicate loads every row into memory.
        /// </summary>
        public List<EmailLog> SearchEmailLog(Expression<Func<EmailLog, bool>> predicate)
        {
            var query = emailLogRepository.Table;
            if (predicate != null)
            {
                query = query.Where(predicate);
            }
            query = query.OrderByDescending(x => x.CreateDate);
            return query.ToList();
        }

        /// <summary>
        /// Career-hub mails, newest first, with their trainees. Each filter applies only when it is
        /// given: the dates bound CreateDate, toDate taking in the whole of its day; round, batch
        /// and trainee number keep a mail when any of its trainees has an enrolment in that round
        /// or batch, or has that number.
        /// </summary>
        public IQueryable<CareerHubMailLog> GetCareerHubMails(DateTime? fromDate, DateTime? toDate, int? roundId, int? batchId, string traineeNo)
        {
            // The second Include loads the Trainee behind each link row as well as the link rows
            // themselves.
            var query = careerHubMailLogRepository.Table
                .Include(x => x.CareerHubMailTrainees)
                .Include(x => x.CareerHubMailTrainees.Select(y => y.Trainee));

            if (fromDate.HasValue)
            {
                var from = fromDate.Value;
                query = query.Where(x => x.CreateDate >= from);
            }
            if (toDate.HasValue)
            {
                // A toDate of 14:30 on some day becomes midnight at the start of the next day, and
                // the test is strictly before it, so mails from any time on that day are kept.
                var beforeDay = toDate.Value.Date.AddDays(1);
                query = query.Where(x => x.CreateDate < beforeDay);
            }
            if (roundId.HasValue)
            {
                // These filters are chained with Where, so all given ones must hold, though each
                // may be met by a different trainee on the same mail.
                query = query.Where(x => x.CareerHubMailTrainees.Any(y => y.Trainee.TraineeBatches.Any(tb => tb.Batch.RoundCourse.RoundId == roundId.Value)));
            }
            if (batchId.HasValue)
            {
                query = query.Where(x => x.CareerHubMailTrainees.Any(y => y.Trainee.TraineeBatches.Any(tb => tb.BatchId == batchId.Value)));
            }
            if (!string.IsNullOrWhiteSpace(traineeNo))
            {
                query = query.Where(x => x.CareerHubMailTrainees.Any(y => y.Trainee.TraineeNo == traineeNo));
            }
            // Returned unexecuted, so callers can page or filter further in the database.
            return query.OrderByDescending(x => x.CreateDate);
        }

        public void SaveCareerHubMail(CareerHubMailLog model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("CareerHubMailLog");
            }
            careerHubMailLogRepository.Insert(model);
        }

        /// <summary>
        /// These addresses are fixed in code rather than read from settings, so changing a
        /// recipient means changing this class.
        /// </summary>
        public string GetAdministratorEmail()
        {
            return "Web Administrator <webadmin@training.example>";
        }

        public string[] GetProjectManagerEmail()
        {
            return new[] { "Project Manager <manager@training.example>" };
        }

        public string GetPapcEmail()
        {
            return "papc@training.example";
        }

        public string GetCareerhubCvSentEmail()
        {
            return "cvsent@training.example";
        }

        public string GetAttendanceEmail()
        {
            return "attendance@training.example";
        }

        public string GetExaminationEmail()
        {
            return "examresult@training.example";
        }

        public string GetCareerhubEmail()
        {
            return "careerhub@training.example";
        }
    }
}
