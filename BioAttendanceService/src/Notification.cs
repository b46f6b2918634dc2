/*
 * Queues reminder e-mails to training service providers about batch retentions that have no
 * retained invoice raised. Both public alerts take the date in Bangladesh Standard Time, get open
 * retention rows from RetentionsNotRaised, and narrow them by alert or closure date. They then
 * pass the rows to QueueTspMails, which builds one HTML message per provider, gets addresses from
 * TspTechnicalContactEmails, and inserts the messages as EmailLog rows. Any exception is caught by
 * the public method, which then reports false.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Net.Configuration;
using System.ServiceModel;
using System.Text;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Transaction;
using BioAttendanceService.DataContractClass;
using BRARERIX.Entity.Participant;
using System.Linq;
using System.ServiceModel.Description;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.Examination;
namespace BioAttendanceService
{
    public class Notification : INotificationService
    {
        IRepository<Round> _roundRepository;
        IRepository<Trainee> _traineeRepository;
        IRepository<TraineeBatch> _traineeBatchRepository;
        IRepository<Batch> _batchRepository;
        IRepository<RawAttendance> rawAttendanceRepository;
        IRepository<AttendanceBatchSetup> _attendanceBatchSetupRepository;
        IRepository<AttendanceSetup> _attendanceSetupRepository;
        IRepository<TraineeTransfer> _traineeTransferRepository;
        IRepository<BatchExamination> _batchExaminationRepository;
        IRepository<InvoiceStatus> _invoiceStatusRepository;
        IRepository<TrainingServiceProvider> _trainingServiceProviderRepository;
        IRepository<EmailLog> _emailLogRepository;
        IRepository<BatchRetaintionInvoice> _batchRetaintionInvoiceRepository;
        IRepository<TspManager> tspManagerRepository;
        private DataContext _context = new DataContext();

        public Notification()
        {
            _roundRepository = new RepositoryService<Round>(_context);
            _traineeRepository = new RepositoryService<Trainee>(_context);
            rawAttendanceRepository = new RepositoryService<RawAttendance>(_context);
            _batchRepository = new RepositoryService<Batch>(_context);
            _traineeBatchRepository = new RepositoryService<TraineeBatch>(_context);
            _attendanceBatchSetupRepository = new RepositoryService<AttendanceBatchSetup>(_context);
            _attendanceSetupRepository = new RepositoryService<AttendanceSetup>(_context);
            _traineeTransferRepository = new RepositoryService<TraineeTransfer>(_context);
            _batchExaminationRepository = new RepositoryService<BatchExamination>(_context);
            _invoiceStatusRepository = new RepositoryService<InvoiceStatus>(_context);
            _trainingServiceProviderRepository = new RepositoryService<TrainingServiceProvider>(_context);
            _emailLogRepository = new RepositoryService<EmailLog>(_context);
            _batchRetaintionInvoiceRepository = new RepositoryService<BatchRetaintionInvoice>(_context);
            tspManagerRepository = new RepositoryService<TspManager>(_context);
        }
        /// <summary>
        /// Returns a comma-separated recipient list. It starts with the provider's BusinessEmail,
        /// then adds either the e-mail of its manager with SortOrder 0 that is not deleted, read
        /// through the manager's Trainee, or the provider's TechnicalEmail when there is no such
        /// manager. A missing provider throws.
        /// </summary>
        private string TspTechnicalContactEmails(int TrainingServiceProviderId)
        {
            TrainingServiceProvider tsp = _trainingServiceProviderRepository.GetById(TrainingServiceProviderId);
            if (tsp == null)
            {
                throw new Exception("Tsp information not found.");
            }
            TspManager tspManager = tspManagerRepository.GetAll().FirstOrDefault(x => x.TrainingServiceProviderId == TrainingServiceProviderId && x.Deleted == false && x.SortOrder == 0);
            if (tspManager != null)
            {
                return string.Format("{0},{1}", tsp.BusinessEmail, tspManager.Trainee.Email);
            }
            return string.Format("{0},{1}", tsp.BusinessEmail, tsp.TechnicalEmail);
        }

        /// <summary>
        /// Mails each TSP whose batches have reached their retained-invoice alert date while the
        /// retention is still open (no closure date) and no retained invoice is raised for them.
        /// </summary>
        public bool RetainedInvoiceAlert()
        {
            try
            {
                // Comparing with tomorrow at midnight takes every alert date up to the end of
                // today, time part included. Example: run on day D, an alert at D 15:00 or on D-8
                // qualifies, but one on D+1 does not. Rows past their alert date are therefore
                // picked up again on each run.
                var tomorrow = BangladeshNow().Date.AddDays(1);
                var due = RetentionsNotRaised().Where(x => x.RetaintionInvoiceAlertDate.HasValue && x.RetaintionInvoiceAlertDate.Value < tomorrow
                    && !x.RetaintionInvoiceClosureDate.HasValue).ToList();
                // The filter above guarantees that the alert date has a value, so .Value is safe
                // to print here.
                QueueTspMails(due, "Retained invoice due", "The retained amount of the following batch(es) is due for release. Please raise the retained invoice.", x => x.RetaintionInvoiceAlertDate.Value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Mails each TSP whose batches have a retention closure date from today on and no retained
        /// invoice raised yet: the retention closes on that date.
        /// </summary>
        public bool RetainedInvoiceClosureAlert()
        {
            try
            {
                var today = BangladeshNow().Date;
                // Any closure date from today's midnight onward qualifies, however far ahead it
                // is. A row closing on day D is mailed on each run up to and including D.
                var closing = RetentionsNotRaised().Where(x => x.RetaintionInvoiceClosureDate.HasValue && x.RetaintionInvoiceClosureDate.Value >= today).ToList();
                QueueTspMails(closing, "Retention closure", "The retention of the following batch(es) will be closed on the date stated. Please raise the retained invoice before then.", x => x.RetaintionInvoiceClosureDate.Value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Retention rows of batches that are not deleted and have no retained invoice raised.
        /// </summary>
        private IQueryable<BatchRetaintionInvoice> RetentionsNotRaised()
        {
            // Stays a query of batch ids rather than a list, so the Contains below is composed
            // into the same database query. A batch counts as raised once any non-deleted
            // InvoiceStatus with IsRetainment exists for it.
            var raised = _invoiceStatusRepository.Search(x => x.IsRetainment && !x.Deleted).Select(x => x.BatchId);
            // Include loads Batch with each row, because QueueTspMails reads
            // Batch.TrainingServiceProviderId and BatchNo after the rows are in memory.
            return _batchRetaintionInvoiceRepository.Search(x => !x.Batch.Deleted && !raised.Contains(x.BatchId)).Include(x => x.Batch);
        }

        /// <summary>
        /// Queues one mail per TSP (to its contact addresses) naming its batches with their dates;
        /// nothing is queued unless every TSP's addresses are found.
        /// </summary>
        private void QueueTspMails(List<BatchRetaintionInvoice> retentions, string subject, string message, Func<BatchRetaintionInvoice, DateTime> date)
        {
            // One timestamp is taken for the whole run, so every EmailLog row and body carries the
            // same date.
            var now = BangladeshNow();
            var pattern = BrarerixApplication.DateFromatInfo.ShortDatePattern;
            var sender = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).From;
            // Grouping by provider gives one EmailLog per provider, and an empty list gives none.
            // Example: batches 7 and 3 of one provider give the subject "Retained invoice due:
            // batch 3, 7" and one body line per batch in that order.
            var mails = retentions.GroupBy(x => x.Batch.TrainingServiceProviderId).Select(tsp =>
            {
                var batches = tsp.OrderBy(x => x.Batch.BatchNo).ToList();
                var body = new StringBuilder();
                body.Append("Date: ").Append(now.ToString(pattern)).Append("<br />").Append("<br />");
                body.Append("Dear Contact(s),").Append("<br />").Append(message).Append("<br />").Append("<br />");
                foreach (var item in batches)
                    body.AppendFormat("Batch {0}: {1}", item.Batch.BatchNo, date(item).ToString(pattern)).Append("<br />");
                return new EmailLog
                {
                    EntityTypeId = EmailLogResult.EmailLogEntityType.TrainingServiceProvider,
                    CreateDate = now,
                    Subject = string.Format("{0}: batch {1}", subject, string.Join(", ", batches.Select(x => x.Batch.BatchNo))),
                    FromAddress = sender,
                    ToAddress = TspTechnicalContactEmails(tsp.Key),
                    MailBody = body.ToString()
                };
            }).ToList();
            // The ToList above ran every address lookup first, so a failed lookup throws before
            // this insert.
            _emailLogRepository.Insert(mails);
        }

        /// <summary>
        /// Converts UTC to Bangladesh Standard Time so that day boundaries follow that zone rather
        /// than the server clock.
        /// </summary>
        private static DateTime BangladeshNow()
        {
            TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time");
            return TimeZoneInfo.ConvertTime(DateTime.UtcNow, tzi);
        }
    }
}
