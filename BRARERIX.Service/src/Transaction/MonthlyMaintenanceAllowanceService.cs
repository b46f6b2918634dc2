/*
 * Stores MMA invoices and their trainee lines, and works out which trainees should get a line for
 * a given period. GetEligibleTrainees and GetNotEligibleTrainees both call GetEligibility.
 * GetEligibility loads the current, non-deleted trainee batches whose batch held a class in the
 * range. It then marks each one eligible or not using a single attendance query and a single
 * withdrawal query. GetEligibleTrainees turns the eligible ones into unsaved lines.
 * GetPendingTrainee inserts catch-up lines, copied from earlier months, for trainees already
 * billed on an invoice of a given date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using System.Data.Entity;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Transaction.Mma;
using BRARERIX.Entity.Schedule;
namespace BRARERIX.Service.Transaction
{
    public class MonthlyMaintenanceAllowanceService : IMonthlyMaintenanceAllowanceService
    {
        private readonly IRepository<Trainee> traineeRepository;
        private readonly IRepository<TraineeBatch> traineeBatchRepository;
        private readonly IRepository<ClassSchedule> classScheduleRepository;
        private readonly IRepository<DailyAttendance> dailyAttendanceRepository;
        private readonly IRepository<TraineeWithdrawl> traineeWithdrawlRepository;
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<MmaInvoice> mmaInvoiceRepository;
        private readonly IRepository<MmaTrainee> mmaTraineeRepository;
        private readonly IRepository<RoundCourse> roundCourseRepository;
        private readonly IRepository<BatchExamination> batchExaminationRepository;
        private readonly IRepository<Course> courseRepository;
        public MonthlyMaintenanceAllowanceService(IRepository<Trainee> traineeRepository,
            IRepository<TraineeBatch> traineeBatchRepository,
            IRepository<ClassSchedule> classScheduleRepository,
            IRepository<DailyAttendance> dailyAttendanceRepository,
            IRepository<TraineeWithdrawl> traineeWithdrawlRepository,
            IRepository<Batch> batchRepository,
            IRepository<MmaInvoice> mmaInvoiceRepository,
            IRepository<MmaTrainee> mmaTraineeRepository,
            IRepository<RoundCourse> roundCourseRepository,
            IRepository<BatchExamination> batchExaminationRepository,
            IRepository<Course> courseRepository
            )
        {
            this.traineeRepository = traineeRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.classScheduleRepository = classScheduleRepository;
            this.dailyAttendanceRepository = dailyAttendanceRepository;
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;
            this.batchRepository = batchRepository;
            this.mmaInvoiceRepository = mmaInvoiceRepository;
            this.mmaTraineeRepository = mmaTraineeRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.batchExaminationRepository = batchExaminationRepository;
            this.courseRepository = courseRepository;
        }
        public IQueryable<MmaInvoice> GetAll()
        {
            return mmaInvoiceRepository.GetAll();
        }
        public MmaInvoice GetById(int id)
        {
            // An id of 0 short-circuits to null without querying the repository.
            if (id == 0)
                return null;
            return mmaInvoiceRepository.GetById(id);
        }
        public void Insert(MmaInvoice model)
        {
            // A null invoice throws ArgumentNullException before any repository call.
            if (model == null)
                throw new ArgumentNullException("MmaInvoice");
            mmaInvoiceRepository.Insert(model);
        }
        public void Update(MmaInvoice model)
        {
            if (model == null)
                throw new ArgumentNullException("MmaInvoice");
            mmaInvoiceRepository.Update(model);
        }
        public void Delete(MmaInvoice model)
        {
            if (model == null)
                throw new ArgumentNullException("MmaInvoice");
            mmaInvoiceRepository.Update(model);


        }
        /// <summary>
        /// The predicate runs in the repository, and ToList materialises the results so the caller
        /// gets a detached list.
        /// </summary>
        public List<MmaInvoice> Search(Expression<Func<MmaInvoice, bool>> predicate)
        {
            return mmaInvoiceRepository.Search(predicate).ToList();
        }
        public IQueryable<MmaTrainee> GetDetailAll()
        {
            return mmaTraineeRepository.GetAll();
        }
        public MmaTrainee GetDetailById(int id)
        {
            if (id == 0)
                return null;
            return mmaTraineeRepository.GetById(id);
        }
        public void DetailInsert(MmaTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("MmaTrainee");
            mmaTraineeRepository.Insert(model);
        }
        public void DetailUpdate(MmaTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("MmaTrainee");
            mmaTraineeRepository.Update(model);
        }
        public void DetailDelete(MmaTrainee model)
        {
            if (model == null)
                throw new ArgumentNullException("MmaTrainee");
            mmaTraineeRepository.Update(model);


        }
        public List<MmaTrainee> DetailSearch(Expression<Func<MmaTrainee, bool>> predicate)
        {
            return mmaTraineeRepository.Search(predicate).ToList();
        }
        /// <summary>
        /// An exact match on either the trainee number or the trainee name counts, so the one
        /// argument serves both lookups. A blank or null argument returns every line in the table.
        /// </summary>
        public List<MmaTrainee> GetTraineeHistory(string traineeNo)
        {
            IQueryable<MmaTrainee> mmaTrainees = mmaTraineeRepository.Table;
            if (!string.IsNullOrWhiteSpace(traineeNo))
            {
                mmaTrainees = mmaTrainees.Where(x => x.TraineeNo == traineeNo || x.TraineeName == traineeNo);
            }
            return mmaTrainees.ToList();
        }
        /// <summary>
        /// One unsaved line of the given amount for each eligible trainee of the round and batch
        /// (ids; 0 takes all) and trainee number (empty takes all), by batch and trainee number.
        /// The bank branch and account and any withdrawal are copied onto the line.
        /// </summary>
        public List<MmaTrainee> GetEligibleTrainees(int roundNo, int batchNo, string traineeNo, DateTime fromDate, DateTime toDate, decimal amount)
        {
            IQueryable<TraineeBatch> traineeBatches = traineeBatchRepository.Table.Include(tb => tb.Trainee.TraineeBankAccount.BankBranch);
            // The round filter applies only when no batch id is given, because a batch id already
            // fixes the round and the batch filter below takes over.
            if (roundNo > 0 && batchNo == 0) traineeBatches = traineeBatches.Where(tb => tb.Batch.RoundCourse.RoundId == roundNo);
            if (batchNo > 0) traineeBatches = traineeBatches.Where(tb => tb.BatchId == batchNo);
            // An empty or whitespace trainee number leaves every trainee in scope.
            if (!string.IsNullOrWhiteSpace(traineeNo)) traineeBatches = traineeBatches.Where(tb => tb.Trainee.TraineeNo == traineeNo);

            // GetEligibility already drops deleted and non-current trainee batches and batches
            // with no class in the range. Here only those mapped to true are kept.
            var eligible = GetEligibility(traineeBatches, fromDate, toDate).Where(x => x.Value).Select(x => x.Key).ToList();
            var ids = eligible.Select(tb => tb.Id).ToList();
            // Withdrawals for all eligible trainee batches are fetched in one query and matched in
            // memory below. This avoids one query per trainee. Because GetEligibility rejects
            // anyone withdrawn before fromDate, every record found here is dated on or after
            // fromDate.
            var withdrawls = traineeWithdrawlRepository.Search(tw => ids.Contains(tw.TraineeBatchId) && !tw.Deleted).ToList();

            // Rows are sorted by batch number, then trainee number, so the output order does not
            // depend on dictionary order.
            return eligible.OrderBy(tb => tb.Batch.BatchNo).ThenBy(tb => tb.Trainee.TraineeNo).Select(tb =>
            {
                // A trainee without a bank account gets branch id 0 and a null branch name and
                // account number instead of throwing.
                var account = tb.Trainee.TraineeBankAccount;
                // When several withdrawals exist, the latest by date is copied onto the line.
                var withdrawl = withdrawls.Where(tw => tw.TraineeBatchId == tb.Id).OrderByDescending(tw => tw.WithDrawlDate).FirstOrDefault();
                // The line is built but not inserted, and MmaInvoiceId is left unset, so the
                // caller must attach it to an invoice and save it.
                return new MmaTrainee
                {
                    RoundId = tb.Batch.RoundCourse.RoundId,
                    BatchId = tb.BatchId,
                    BatchNo = tb.Batch.BatchNo,
                    TraineeBatchId = tb.Id,
                    TraineeId = tb.TraineeId,
                    TraineeNo = tb.Trainee.TraineeNo,
                    TraineeName = tb.Trainee.Name,
                    BranchId = account != null ? account.BankBranchId : 0,
                    BranchName = account != null && account.BankBranch != null ? account.BankBranch.Name : null,
                    AccountNo = account != null ? account.AccountNo : null,
                    WithDrawnDate = withdrawl != null ? withdrawl.WithDrawlDate : (DateTime?)null,
                    WithDrawnCause = withdrawl != null ? withdrawl.WithDrawlCause.ToString() : null,
                    Amount = amount,
                    MmaCancelled = false,
                    IsPending = false
                };
            }).ToList();
        }

        /// <summary>
        /// The trainees of the batches that held classes in the range who are not eligible for
        /// it, by batch and trainee number.
        /// </summary>
        public List<TraineeBatch> GetNotEligibleTrainees(DateTime fromDate, DateTime toDate)
        {
            // GetEligibility is called with the whole trainee batch table, so every current
            // trainee of every batch with a class in the range is checked.
            return GetEligibility(traineeBatchRepository.Table, fromDate, toDate).Where(x => !x.Value).Select(x => x.Key)
                .OrderBy(tb => tb.Batch.BatchNo).ThenBy(tb => tb.Trainee.TraineeNo).ToList();
        }

        /// <summary>
        /// The given trainees in their current batch, where that batch held a class from fromDate
        /// to toDate (whole days), each mapped to whether it is eligible: present (status 0 or 5)
        /// at one of those classes and not withdrawn before fromDate.
        /// </summary>
        private Dictionary<TraineeBatch, bool> GetEligibility(IQueryable<TraineeBatch> traineeBatches, DateTime fromDate, DateTime toDate)
        {
            DateTime from = fromDate.Date;
            // The upper bound is exclusive midnight after toDate. A toDate of any time on a day
            // becomes the start of the next day, so classes at any hour of toDate are included.
            DateTime to = toDate.Date.AddDays(1);
            int[] presentStatus = { (int)AttendanceStatus.Present, (int)AttendanceStatus.Late };
            // ToList runs the query once and loads Trainee and Batch with it, so later sorting and
            // mapping by batch number and trainee number stay in memory.
            var running = traineeBatches.Where(tb => !tb.Deleted && tb.CurrentBatch
                    && tb.Batch.ClassSchedules.Any(cs => !cs.Deleted && cs.ActualDate >= from && cs.ActualDate < to))
                .Include(tb => tb.Trainee)
                .Include(tb => tb.Batch)
                .ToList();
            // These ids limit the attendance and withdrawal queries to the batches just loaded.
            var ids = running.Select(tb => tb.Id).ToList();

            // The HashSet collapses repeated attendance rows, so a trainee present at three
            // classes counts the same as one present once. Attendance on deleted schedules is
            // ignored.
            var present = new HashSet<int>(dailyAttendanceRepository.Search(da => ids.Contains(da.TraineeBatchId) && !da.Deleted
                    && presentStatus.Contains(da.AttendanceStatus) && !da.ClassSchedule.Deleted
                    && da.ClassSchedule.ActualDate >= from && da.ClassSchedule.ActualDate < to)
                .Select(da => da.TraineeBatchId).ToList());
            // Only withdrawals dated strictly before the start day exclude a trainee. A withdrawal
            // on fromDate itself or later still leaves the trainee eligible.
            var withdrawnBefore = new HashSet<int>(traineeWithdrawlRepository.Search(tw => ids.Contains(tw.TraineeBatchId) && !tw.Deleted && tw.WithDrawlDate < from)
                .Select(tw => tw.TraineeBatchId).ToList());

            // A trainee batch is true only if it is in the present set and not in the withdrawn
            // set. Batches with no matching attendance map to false.
            return running.ToDictionary(tb => tb, tb => present.Contains(tb.Id) && !withdrawnBefore.Contains(tb.Id));
        }

        public List<MmaTrainee> GetPendingTrainee(HashSet<int> traineeIds, DateTime mmaDate, int MmaId, int amount)
        {
            List<MmaTrainee> insertedMmaTrainees = new List<MmaTrainee>();
            // The starting trainees are those with a non-negative line on an invoice whose date
            // equals mmaDate exactly, including the time part. The set removes duplicate trainee
            // ids.
            HashSet<int> alreadyIds = new HashSet<int>(mmaTraineeRepository.Search(mmat => mmat.MmaInvoice.MmaDate == mmaDate && mmat.Amount >= 0).Select(mmat => mmat.TraineeId).ToList());
            // The month offset is shared across the loop but reset to 0 after each trainee, so
            // every trainee's walk starts from the month before mmaDate.
            int prevMonthDifference = 0;
            foreach (int traineeId in alreadyIds)
            {
                bool doRun = true;
                while (doRun)
                {
                    // The offset is decremented before use, so the first month checked is the one
                    // before mmaDate. For a mmaDate in March, offset -1 gives February and -2
                    // gives January. AddMonths carries across year ends, so January minus one
                    // gives December of the previous year.
                    prevMonthDifference--;
                    int prevMonth = mmaDate.Date.AddMonths(prevMonthDifference).Month;
                    int prevYear = mmaDate.Date.AddMonths(prevMonthDifference).Year;
                    // Months are matched by month and year only, not by full date, so every
                    // invoice in that calendar month counts.
                    var prevMonthLines = mmaTraineeRepository.Search(x => x.MmaInvoice.MmaDate.Month == prevMonth && x.MmaInvoice.MmaDate.Year == prevYear && x.TraineeId == traineeId).ToList();
                    // The walk continues back month by month while each month has a line for this
                    // trainee. It stops at the first month without one, so a gap ends the catch-up
                    // even if older months have lines.
                    if (prevMonthLines.Any())
                    {
                        // When a month has several lines, the first returned is copied.
                        MmaTrainee prevMmaTrainee = prevMonthLines.FirstOrDefault();
                        var insertFreshMmaTrainee = new MmaTrainee
                        {
                            RoundId = prevMmaTrainee.RoundId,
                            BatchId = prevMmaTrainee.BatchId,
                            MmaInvoiceId = MmaId,
                            BatchNo = prevMmaTrainee.BatchNo,
                            TraineeBatchId = prevMmaTrainee.TraineeBatchId,
                            TraineeId = prevMmaTrainee.TraineeId,
                            TraineeNo = prevMmaTrainee.TraineeNo,
                            TraineeName = prevMmaTrainee.TraineeName,
                            BranchId = prevMmaTrainee.BranchId,
                            BranchName = prevMmaTrainee.BranchName,
                            AccountNo = prevMmaTrainee.AccountNo,
                            WithDrawnDate = prevMmaTrainee.WithDrawnDate,
                            WithDrawnCause = prevMmaTrainee.WithDrawnCause,
                            Amount = amount,
                            MmaCancelled = false,
                            Note = string.Format("Applicable for the month of {0:00}-{1}", prevMmaTrainee.MmaInvoice.MmaDate.Month, prevMmaTrainee.MmaInvoice.MmaDate.Year),
                            IsPending = true
                        };
                        // Each catch-up line is attached to the invoice MmaId and inserted
                        // immediately. It is also collected so the caller receives every line
                        // added in this call.
                        mmaTraineeRepository.Insert(insertFreshMmaTrainee);
                        insertedMmaTrainees.Add(insertFreshMmaTrainee);
                    }
                    else
                    {
                        doRun = false;
                    }
                }
                prevMonthDifference = 0;
            }
            return insertedMmaTrainees;
        }
    }
}
