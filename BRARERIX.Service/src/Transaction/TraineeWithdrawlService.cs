/*
 * Records trainee withdrawals against trainee-batch links and texts the trainee each time a
 * withdrawal is inserted, or updated while not deleted. Reads treat the Deleted flag as a split.
 * Rows with Deleted false are current withdrawals. Rows with Deleted true are listed separately as
 * continued. The Find methods narrow the current rows by round, batch, date range and cause. Users
 * in the TSP role are further limited to batches of their own training service providers. A
 * private lock-free tick counter gives each outgoing message a distinct InMsgID within the
 * process.
 */
namespace BRARERIX.Service.Transaction
{
    using MvcMembership;
    using PagedList;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using BRARERIX.Entity;
    using BRARERIX.Entity.Participant;
    using BRARERIX.Entity.Transaction;
    using BRARERIX.Service.ApplicationSetup;
    using BRARERIX.Service.ExternalService;
    using BRARERIX.Service.Participant;
    using System.Web;
    using BRARERIX.Entity.ApplicationSetup;
    using BRARERIX.Entity.Transaction.Attendance;

    public class TraineeWithdrawlService : ITraineeWithdrawlService
    {
        private IRepository<TraineeWithdrawl> traineeWithdrawlRepository;
        private IRepository<TrainingServiceProvider> trainingServiceProviderRepository;
        private IUserService userService;
        private IUserTrainingServiceProviderService userTrainingServiceProviderService;
        private ISmsService smsService;
        private ITraineeBatchService traineeBatchService;

        public TraineeWithdrawlService(
            IRepository<TraineeWithdrawl> traineeWithdrawlRepository, 
            IRepository<TrainingServiceProvider> trainingServiceProviderRepository,
            IUserService userService,
            IUserTrainingServiceProviderService userTrainingServiceProviderService,
            ISmsService smsService,
            ITraineeBatchService traineeBatchService
            )
        {
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;
            this.trainingServiceProviderRepository = trainingServiceProviderRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
            this.smsService = smsService;
            this.traineeBatchService = traineeBatchService;
        }

        /// <summary>
        /// Returns only rows not flagged Deleted. With inculde true it eager-loads the batch,
        /// trainee, round-course and course chain so callers can read them without further queries.
        /// </summary>
        public IQueryable<TraineeWithdrawl> GetAll(bool inculde = true)
        {
            if (inculde)
                return traineeWithdrawlRepository.Table.Include(x => x.TraineeBatch)
                       .Include(x => x.TraineeBatch.Batch)
                       .Include(x => x.TraineeBatch.Trainee)
                       .Include(x => x.TraineeBatch.Batch.RoundCourse)
                       .Include(x => x.TraineeBatch.Batch.RoundCourse.Course)
                       .Where(x => !x.Deleted);
            else
                return traineeWithdrawlRepository.Table.Where(x=>!x.Deleted);

        }
        /// <summary>
        /// Lists the opposite set to GetAll: only rows flagged Deleted. The newest DeleteDate comes
        /// first, then rows are ordered by batch number and trainee number.
        /// </summary>
        public IPagedList<TraineeWithdrawl> GetAllContinued(int pageNo, int pageSize)
        {
            var model = traineeWithdrawlRepository.Table.Where(x=>x.Deleted).Include(x => x.TraineeBatch)
                      .Include(x => x.TraineeBatch.Batch)
                      .Include(x => x.TraineeBatch.Trainee)
                      .Include(x => x.TraineeBatch.Batch.RoundCourse)
                      .Include(x => x.TraineeBatch.Batch.RoundCourse.Course)
                      .OrderByDescending(x => x.DeleteDate)
                      .ThenBy(x=>x.TraineeBatch.Batch.BatchNo)
                      .ThenBy(x=>x.TraineeBatch.Trainee.TraineeNo);            
            return model.ToPagedList(pageNo, pageSize);
        }

        public TraineeWithdrawl GetById(int id)
        {
            // An id of 0 is answered with null without reaching the repository.
            if (id == 0)
                return null;

            return traineeWithdrawlRepository.GetById(id);
        }

        /// <summary>
        /// Returns the TraineeBatchId values that appear on more than one non-deleted withdrawal.
        /// For example, rows with batch ids 5, 5 and 7 give [5].
        /// </summary>
        public int[] AnyDuplicate()
        {
            var query = this.GetAll()
                .GroupBy(x => new { x.TraineeBatchId }).Where(x => x.Count() > 1)
                .Select(x => new { x.Key.TraineeBatchId })
                .Select(x => x.TraineeBatchId);

            return new HashSet<int>(query)
                        .ToArray();
        }

        /// <summary>
        /// Throws on null before anything is stored. The record is inserted first, and only then is
        /// the SMS built and sent.
        /// </summary>
        public void Insert(TraineeWithdrawl model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeWithdrawl");

            traineeWithdrawlRepository.Insert(model);
            var traineeBatch = traineeBatchService.GetById(model.TraineeBatchId);
            // Causes in this set make the message say Withheld and all others Withdrawn. It holds
            // the same values as Withheld(), so a change to one should be made to the other.
            int[] withheldCauses = new int[] { 6, 12, 13, 15 };
            // Note is lower-cased and stripped of "due to" because the template already supplies
            // that phrase. Note and the trainee's MobilNo must both be non-null here.
            var message = string.Format("Trainee Id: {0} and Name : {1}. {2} on {3} due to {4}."
               , traineeBatch.Trainee.TraineeNo, traineeBatch.Trainee.Name, withheldCauses.Contains(model.WithDrawlCause) ? "Withheld" : "Withdrawn", model.WithDrawlDate.ToString("dd/MM/yyyy"), model.Note.ToLower().Replace("due to", ""));
            // Only the first entry of a comma-separated mobile list is used, with any "+" removed.
            var mobileNumber = traineeBatch.Trainee.MobilNo.Replace("+", "").Split(',')[0];
            // Numbers of 11 digits get "88" prepended and numbers of 10 digits get "880", so both
            // become 13 digits. For example, "01234567890" becomes "8801234567890". Any other
            // length is left unchanged. Convert.ToInt64 below throws if the result is not numeric.
            mobileNumber = mobileNumber.Length == 11 ? "88" + mobileNumber : mobileNumber.Length == 10 ? "880" + mobileNumber : mobileNumber;
            SmsTransaction smsModel = new SmsTransaction
            {
                SendFrom = "TORLEREL-SELLEVIO",
                SendTo = Convert.ToInt64(mobileNumber),
                Message = message,                
                CreatedDate = DateTime.UtcNow,
                InMsgID= string.Format("{0}{1}", 942, HiResDateTime.UtcNowTicks),
            };
            // The SMS row is stored before the send is attempted.
            smsService.Insert(smsModel);
            smsService.SentSMS(smsModel);            
        }

        public void Update(TraineeWithdrawl model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeWithdrawl");

            traineeWithdrawlRepository.Update(model);
            // No message is sent when the update marks the row Deleted, which is the state the
            // Continued methods list.
            if (!model.Deleted)
            {
                var traineeBatch = traineeBatchService.GetById(model.TraineeBatchId);
                int[] withheldCauses = new int[] { 6, 12, 13, 15 };
                var message = string.Format("Trainee Id: {0} and Name : {1}. {2} on {3} due to {4}."
                   , traineeBatch.Trainee.TraineeNo, traineeBatch.Trainee.Name.Trim(), withheldCauses.Contains(model.WithDrawlCause) ? "Withheld" : "Withdrawn", model.WithDrawlDate.ToString("dd/MM/yyyy"), model.Note.ToLower().Replace("due to", ""));
                var mobileNumber = traineeBatch.Trainee.MobilNo.Replace("+", "").Split(',')[0];
                mobileNumber = mobileNumber.Length == 11 ? "88" + mobileNumber : mobileNumber.Length == 10 ? "880" + mobileNumber : mobileNumber;
                SmsTransaction smsModel = new SmsTransaction
                {
                    SendFrom = "TORLEREL-SELLEVIO",
                    SendTo = Convert.ToInt64(mobileNumber),
                    Message = message,
                    CreatedDate = DateTime.UtcNow,
                    InMsgID = string.Format("{0}{1}", 942, HiResDateTime.UtcNowTicks),
                };
                smsService.Insert(smsModel);
                smsService.SentSMS(smsModel);
            }
        }

        public void Delete(TraineeWithdrawl model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeWithdrawl");

            traineeWithdrawlRepository.Delete(model);
        }        

        /// <summary>
        /// Stores the whole list in one repository call. It then sends one SMS per model, in list
        /// order, using the same message and number rules as the single Insert.
        /// </summary>
        public void Insert(List<TraineeWithdrawl> models)
        {
            traineeWithdrawlRepository.Insert(models);
            foreach (var model in models) {
                var traineeBatch = traineeBatchService.GetById(model.TraineeBatchId);
                var mobileNumber = traineeBatch.Trainee.MobilNo.Replace("+", "").Split(',')[0];
                mobileNumber = mobileNumber.Length == 11 ? "88" + mobileNumber : mobileNumber.Length == 10 ? "880" + mobileNumber : mobileNumber;
                int[] withheldCauses = new int[] { 6, 12, 13, 15 };
                var message = string.Format("Trainee Id: {0} and Name : {1}. {2} on {3} due to {4}."
                   , traineeBatch.Trainee.TraineeNo, traineeBatch.Trainee.Name.Trim(), withheldCauses.Contains(model.WithDrawlCause) ? "Withheld" : "Withdrawn", model.WithDrawlDate.ToString("dd/MM/yyyy"), model.Note.ToLower().Replace("due to", ""));

                SmsTransaction smsModel = new SmsTransaction
                {
                    SendFrom = "TORLEREL-SELLEVIO",
                    SendTo = Convert.ToInt64(mobileNumber),
                    Message = message,
                    CreatedDate = DateTime.UtcNow,
                    InMsgID = string.Format("{0}{1}", 942, HiResDateTime.UtcNowTicks),
                };
                smsService.Insert(smsModel);
                smsService.SentSMS(smsModel);
            }        
        }

        /// <summary>
        /// With isIncluded true it also loads the trainee's PersonalDetail, which GetAll does not.
        /// Either branch applies the caller's predicate, excludes deleted rows and materialises the
        /// result.
        /// </summary>
        public List<TraineeWithdrawl> Search(System.Linq.Expressions.Expression<Func<TraineeWithdrawl, bool>> predicate, bool isIncluded = true)
        {
            if (isIncluded)
                return traineeWithdrawlRepository.Table.Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Batch)
                .Include(x => x.TraineeBatch.Trainee)
                .Include(x => x.TraineeBatch.Trainee.PersonalDetail)
                .Include(x => x.TraineeBatch.Batch.RoundCourse)
                .Include(x => x.TraineeBatch.Batch.RoundCourse.Course).Where(predicate).Where(x=>!x.Deleted).ToList();
            else
                return traineeWithdrawlRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }

        /// <summary>
        /// Same loading as the included Search, but it keeps only rows flagged Deleted.
        /// </summary>
        public List<TraineeWithdrawl> SearchContinued(System.Linq.Expressions.Expression<Func<TraineeWithdrawl, bool>> predicate)
        {
            return traineeWithdrawlRepository.Table.Include(x => x.TraineeBatch)
                   .Include(x => x.TraineeBatch.Batch)
                   .Include(x => x.TraineeBatch.Trainee)
                   .Include(x => x.TraineeBatch.Batch.RoundCourse)
                   .Include(x => x.TraineeBatch.Batch.RoundCourse.Course).Where(predicate).Where(x => x.Deleted).ToList();
        }

        public IPagedList<TraineeWithdrawl> FindTrainee(int roundId, int batchId, int[] withdrawnCauses, DateTime? fromDate, DateTime? toDate, int page = 1, int pageSize = 100)
        {
            // GetAll already supplies these includes and the non-deleted filter. These calls
            // repeat them so the query stays typed for further Where clauses.
            var query = GetAll()
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Batch)
                .Include(x => x.TraineeBatch.Trainee);

            // The round filter applies only when no batch is given, so a batchId always takes
            // precedence over roundId.
            if (roundId > 0 && batchId == 0) query = query.Where(tw => tw.TraineeBatch.Batch.RoundCourse.RoundId == roundId);
            if (batchId > 0) query = query.Where(tw => tw.TraineeBatch.BatchId == batchId);
            // Both date bounds are inclusive. Either bound may be omitted for an open-ended range.
            if (fromDate.HasValue) query = query.Where(tw => tw.WithDrawlDate >= fromDate);
            if (toDate.HasValue) query = query.Where(tw => tw.WithDrawlDate <= toDate);
            // A null or empty cause array means no cause filtering.
            if (withdrawnCauses != null && withdrawnCauses.Length != 0) query = query.Where(tw => withdrawnCauses.Contains(tw.WithDrawlCause));

            // Requires a current HttpContext. For TSP users the first matching user's
            // ProviderUserKey is used, so at least one user must match the login name.
            var userList = userService.FindByUserName(System.Web.HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            // For non-TSP users this yields {0}, but that value is never applied because the TSP
            // filter below is skipped.
            var tspIds = System.Web.HttpContext.Current.User.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)(userList[0].ProviderUserKey)).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
            // Entering condition for TSP
            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                // Keeps only batches run by one of the user's non-deleted provider links.
                query = query.Where(b => !b.Deleted && tspIds.Contains(b.TraineeBatch.Batch.TrainingServiceProviderId));
            }

            // Batches are listed with the highest BatchId first, then by trainee number and
            // withdrawal date.
            return query
                .OrderByDescending(x=>x.TraineeBatch.BatchId)
                .ThenBy(x=>x.TraineeBatch.Trainee.TraineeNo)
                .ThenBy(x=>x.WithDrawlDate)
                .ToPagedList(page, pageSize);
        }

        /// <summary>
        /// Applies the same filters and TSP restriction as FindTrainee. It then narrows the results
        /// to non-withheld withdrawals whose trainee attended after the withdrawal date.
        /// </summary>
        public IPagedList<TraineeWithdrawl> FindTraineeContinuingAfterWithdrawn(int roundId, int batchId, int[] withdrawnCauses, DateTime? fromDate, DateTime? toDate, int page = 1, int pageSize = 100)
        {
            var query = GetAll()
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Batch)
                .Include(x => x.TraineeBatch.Trainee);

            if (roundId > 0 && batchId == 0) query = query.Where(tw => tw.TraineeBatch.Batch.RoundCourse.RoundId == roundId);
            if (batchId > 0) query = query.Where(tw => tw.TraineeBatch.BatchId == batchId);
            if (fromDate.HasValue) query = query.Where(tw => tw.WithDrawlDate >= fromDate);
            if (toDate.HasValue) query = query.Where(tw => tw.WithDrawlDate <= toDate);
            if (withdrawnCauses != null && withdrawnCauses.Length != 0) query = query.Where(tw => withdrawnCauses.Contains(tw.WithDrawlCause));

            var userList = userService.FindByUserName(System.Web.HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            var tspIds = System.Web.HttpContext.Current.User.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)(userList[0].ProviderUserKey)).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
            // Entering condition for TSP
            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                query = query.Where(b => !b.Deleted && tspIds.Contains(b.TraineeBatch.Batch.TrainingServiceProviderId));     
            }

            //Exclude withheld causes
            var withheldIds = Withheld();
            // Drops any row whose cause is in the withheld set, whatever causes the caller asked
            // for.
            query = query.Where(x => withheldIds.Contains(x.WithDrawlCause) == false);

            #region Business Condition
            //The table of Daily attendance is used to mark it as continuing.
            //If No trainee  have  daily attendance to search or present after WithDrawlDate then it should not be shown on this page
            //Only available trainee based on daily attendance and withdrawn cause for continued trainee are shown.
            var attendanceStatus = new int[] { (int)AttendanceStatus.Present, (int)AttendanceStatus.Late };
            // A row survives only if its trainee batch has at least one Present or Late attendance
            // on a class whose AcutalDateByTsp is on or after WithDrawlDate. For example, a
            // trainee withdrawn on the 10th and marked Present on the 12th is included. One with
            // only absences after the 10th is excluded.
            query = query.Where(x => x.TraineeBatch.DailyAttendances.Where(y => attendanceStatus.Contains(y.AttendanceStatus) && y.ClassSchedule.AcutalDateByTsp >= x.WithDrawlDate).Any());
            #endregion

            return query.OrderByDescending(x => x.TraineeBatch.BatchId)
                .ThenBy(x => x.TraineeBatch.Trainee.TraineeNo)
                .ThenBy(x => x.WithDrawlDate)
                .ToPagedList(page, pageSize);
        }

        /// <summary>
        /// The cause ids treated as withheld. They match the arrays hard-coded in the insert and
        /// update paths.
        /// </summary>
        public int[] Withheld() {
            return new int[] { 6, 12, 13, 15 };
        }

        public int Released()
        {
            return 9;
        }

        /// <summary>
        /// Supplies tick values that strictly increase across all threads in the process.
        /// </summary>
        private class HiResDateTime
        {
            /// <summary>
            /// Shared by all callers. It is seeded with the clock when the class is first used.
            /// </summary>
            private static long lastTimeStamp = DateTime.UtcNow.Ticks;

            public static long UtcNowTicks
            {
                get
                {
                    long orig, newval;
                    // Compare-and-swap loop. It retries if another thread changed lastTimeStamp
                    // between the read and the swap. When the clock has not moved past the last
                    // value, it returns the last value plus one. For example, a last value of 1000
                    // with a clock reading of 1000 gives 1001.
                    do
                    {
                        orig = lastTimeStamp;
                        long now = DateTime.UtcNow.Ticks;
                        newval = Math.Max(now, orig + 1);
                    } while (System.Threading.Interlocked.CompareExchange
                                 (ref lastTimeStamp, newval, orig) != orig);

                    return newval;
                }
            }
        }
     
    }
}
