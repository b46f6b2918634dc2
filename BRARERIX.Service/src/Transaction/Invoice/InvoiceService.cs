/*
 * Turns per-session attendance rows for training batches into per-trainee invoice totals, builds
 * withdrawal adjustments from those totals, and wraps the repository calls that create, read and
 * delete invoice statuses and their related rows. The trainee-sum methods use only the first batch
 * id to look up the course's session length and name. They group detail rows by trainee and derive
 * hours, days, payable amounts and retention from group sizes, hour sums and hourly rates. The
 * adjustment builders take such a list and query stored invoice details and adjustment details to
 * decide which withdrawn trainees still need a deduction line. The delete methods remove child
 * rows through their own repositories before removing the parent row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using System.Linq.Expressions;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.ApplicationSetup;
using System.Data.Entity;

namespace BRARERIX.Service.Transaction.Invoice
{
    public partial class InvoiceService : IInvoiceService
    {
        /// <summary>
        /// Repositories injected through the constructor. The class keeps no other state, so every
        /// call reads current data through them and two calls can see different rows if data
        /// changed in between.
        /// </summary>
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<Course> courseRepository;
        private readonly IRepository<RoundCourse> roundCourseRepository;
        private readonly IRepository<CourseSchedule> courseScheduleRepository;
        private readonly IRepository<ClassSchedule> classScheduleRepository;
        private readonly IRepository<DailyAttendance> dailyAttendanceRepository;
        private readonly IRepository<Trainee> traineeRepository;
        private readonly IRepository<TraineeBatch> traineeBatchRepository;
        private readonly IRepository<TraineeWithdrawl> traineeWithdrawlRepository;
        private readonly IRepository<TraineeTransfer> traineeTransferRepository;
        private readonly IRepository<InvoiceStatus> invoiceStatusRepository;
        private readonly IRepository<TrainingServiceProvider> trainingServiceProviderRepository;
        private readonly IRepository<InvoiceMonthlyParam> invoiceMonthlyParamRepository;
        private readonly IRepository<InvoiceStatusDetail> invoiceStatusDetailRepository;
        private readonly IRepository<InvoiceAdjustment> invoiceAdjustmentRepository;
        private readonly IRepository<InvoiceAdjustmentDetail> invoiceAdjustmentDetailRepository;
        private readonly IRepository<InvoiceStatusExtend> invoiceStatusExtendRepository;
        private readonly IRepository<PcInvoiceSummary> pcInvoiceSummaryRepository;
        private readonly IRepository<PcInvoiceDetail> pcInvoiceDetailRepository;
        private readonly IRepository<InvoiceSetup> invoiceSetupRepository;

        /// <summary>
        /// Stores each repository exactly as passed; nothing is checked here, so a missing
        /// repository only shows up when a method first uses it.
        /// </summary>
        public InvoiceService(IRepository<Batch> batchRepository, IRepository<Course> courseRepository, IRepository<RoundCourse> roundCourseRepository,
            IRepository<ClassSchedule> classScheduleRepository, IRepository<CourseSchedule> courseScheduleRepository, IRepository<DailyAttendance> dailyAttendanceRepository,
            IRepository<Trainee> traineeRepository, IRepository<TraineeBatch> traineeBatchRepository,
            IRepository<TraineeWithdrawl> traineeWithdrawlRepository, IRepository<TraineeTransfer> traineeTransferRepository, IRepository<InvoiceStatus> invoiceStatusRepository,
            IRepository<TrainingServiceProvider> trainingServiceProviderRepository, IRepository<InvoiceMonthlyParam> invoiceMonthlyParamRepository,
            IRepository<InvoiceStatusDetail> invoiceStatusDetailRepository, IRepository<InvoiceAdjustment> invoiceAdjustmentRepository,
            IRepository<InvoiceAdjustmentDetail> invoiceAdjustmentDetailRepository, IRepository<InvoiceStatusExtend> invoiceStatusExtendRepository,
            IRepository<PcInvoiceSummary> pcInvoiceSummaryRepository, IRepository<PcInvoiceDetail> pcInvoiceDetailRepository,
            IRepository<InvoiceSetup> invoiceSetupRepository)
        {
            this.batchRepository = batchRepository;
            this.courseRepository = courseRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.courseScheduleRepository = courseScheduleRepository;
            this.classScheduleRepository = classScheduleRepository;
            this.dailyAttendanceRepository = dailyAttendanceRepository;
            this.traineeRepository = traineeRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;
            this.traineeTransferRepository = traineeTransferRepository;
            this.invoiceStatusRepository = invoiceStatusRepository;
            this.trainingServiceProviderRepository = trainingServiceProviderRepository;
            this.invoiceMonthlyParamRepository = invoiceMonthlyParamRepository;
            this.invoiceStatusDetailRepository = invoiceStatusDetailRepository;
            this.invoiceAdjustmentRepository = invoiceAdjustmentRepository;
            this.invoiceAdjustmentDetailRepository = invoiceAdjustmentDetailRepository;
            this.invoiceStatusExtendRepository = invoiceStatusExtendRepository;
            this.pcInvoiceSummaryRepository = pcInvoiceSummaryRepository;
            this.pcInvoiceDetailRepository = pcInvoiceDetailRepository;
            this.invoiceSetupRepository = invoiceSetupRepository;
        }

        /// <summary>
        /// Returns the list of invoices for a particular batch.
        /// </summary>
        /// 
        /// <param name="batchId">
        /// Batch Id.
        /// </param>
        /// 
        /// <returns>
        /// List of invoices for the given batch.
        /// </returns>
        private List<InvoiceStatus> GetInvoiceStatus(int batchId)
        {
            // Skips rows flagged Deleted and orders by RaisedDate, then Id, so invoices raised on
            // the same date still come back in a fixed order. The running hour totals built from
            // this list rely on that order.
            return invoiceStatusRepository.Search(invs => invs.BatchId == batchId && invs.Deleted == false).OrderBy(invs => invs.RaisedDate).ThenBy(invs => invs.Id).ToList();
        }

        /// <summary>
        /// Gets the round course for a batch.
        /// </summary>
        /// 
        /// <param name="id">
        /// Batch Id.
        /// </param>
        /// 
        /// <returns>
        /// Returns the round course.
        /// </returns>
        private RoundCourse GetRoundCourse(int id)
        {
            // The course is reached through the batch's RoundCourse navigation property, so both
            // the batch and its round course must exist for callers that read Course from the
            // result.
            Batch batch = this.batchRepository.GetById(id);
            return batch.RoundCourse;
        }

        /// <summary>
        /// Returns the whole table as a deferred query; nothing is read until the caller filters
        /// and enumerates it.
        /// </summary>
        public IQueryable<InvoiceSetup> GetInvoiceSetups()
        {
            return invoiceSetupRepository.Table;
        }

        /// <summary>
        /// Gets Total class hours (bearing hour + handson hour) for a batch.
        /// </summary>
        /// 
        /// <param name="batchId">
        /// Batch id.
        /// </param>
        /// 
        /// <returns>
        /// Total class hr.
        /// </returns>
        public decimal GetClassSessionHours(int batchId)
        {
            // Hours of one class session are contact hours plus hands-on hours; for example 3 + 2
            // gives 5. Several methods divide by this value, so it must be nonzero wherever they
            // run with data.
            RoundCourse roundCourse = this.GetRoundCourse(batchId);
            return roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;
        }

        /// <summary>
        /// Gets all class schedules with actual date for a batch.
        /// </summary>
        /// 
        /// <param name="batchId">
        /// Batch Id.
        /// </param>
        /// 
        /// <returns>
        /// List of all class schedules with actual date.
        /// </returns>
        public List<ClassSchedule> GetClassSchedules(int batchId, decimal completedHours)
        {
            RoundCourse roundCourse = this.GetRoundCourse(batchId);
            // Same session length as GetClassSessionHours, computed here from the round course
            // already loaded rather than loading the batch a second time.
            decimal classSessionHours = roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;

            // Number of whole sessions covered by completedHours. Convert.ToInt32 on a decimal
            // rounds to the nearest integer, with halves going to the even neighbour: 40 / 5 gives
            // 8, 42 / 5 = 8.4 gives 8, 42.5 / 5 = 8.5 gives 8, and 47.5 / 5 = 9.5 gives 10. Zero
            // completed hours gives 0 without dividing.
            int completedClass = completedHours == decimal.Zero ? 0 : Convert.ToInt32(completedHours == decimal.Zero ? 0 : (completedHours / classSessionHours));
            // Only schedules that already have an ActualDate count. They are taken in date order,
            // so the result is the earliest completedClass held sessions. If completedClass is 0,
            // the list is empty.
            return classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate.HasValue).OrderBy(css => css.ActualDate).Take(completedClass).ToList();
        }

        /// <summary>
        /// Invoice group for trainees
        /// </summary>
        public List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, DateTime? fromDate, DateTime? toDate, int fromHours)
        {
            // Session length and course come from the first batch id alone. An empty array makes
            // FirstOrDefault return 0, which is then used as the batch id.
            decimal classSessionHours = GetClassSessionHours(batchId.FirstOrDefault());
            RoundCourse roundCourse = this.GetRoundCourse(batchId.FirstOrDefault());
            // Rows for the requested date range, one row per attended session per trainee, as the
            // grouping below counts them.
            List<InvoiceDetail> invoiceDetails = GetInvoiceDetail(batchId, fromDate, toDate);

            // Earlier rows (hours 1 up to fromHours), grouped per trainee, give the retention
            // already built up before this range. The query is deferred over the materialised
            // list, so it is regrouped each time the lookup below enumerates it. Retention is
            // computed as round(hours × rate, 2) × 0.1; for example 38 hours at 12.50 gives 475.00
            // × 0.1 = 47.500.
            var previousInvoiceDetails = GetInvoiceDetail(batchId, 1, fromHours).ToList()
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.WithDrawnDate,
                    invsum.TransferDate,
                    invsum.WithDrawnCause,
                    invsum.LastAttendanceDate,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnDate,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TransferDate,
                    key.TotalHours,
                    key.HourlyRate,
                    AccruedCourseHour = Convert.ToDecimal(group.Count()) * classSessionHours,
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Math.Round(Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * key.HourlyRate, 2) * Convert.ToDecimal(0.1)
                });


            // Groups the current rows per trainee. Any difference in a key field, for example two
            // hourly rates, splits one trainee into two rows. AccruedCourseHour is rows × session
            // hours: 8 rows × 5 = 40. AmountPayable is 12.50 × 40 × 0.9 = 450, and AmountPayablePc
            // is 40 × 12.50 × 0.1002 = 50.10. The (int) cast truncates CompletedHours, so 37.5
            // becomes 37. A trainee with no earlier rows adds 0 retention. InvoiceHours queries
            // the invoice list again for every output row.
            return invoiceDetails
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.WithDrawnDate,
                    invsum.TransferDate,
                    invsum.TransferIndication,
                    invsum.WithDrawnCause,
                    invsum.LastAttendanceDate,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnDate,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TotalHours,
                    key.HourlyRate,
                    key.TransferDate,
                    key.TransferIndication,
                    AccruedCourseHour = Convert.ToDecimal(group.Count()) * classSessionHours,
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Math.Round(Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * key.HourlyRate, 2) * Convert.ToDecimal(0.1)
                })
                .Select(x => new InvoiceTraineeSum
                {
                    BatchId = x.BatchId,
                    BatchNo = x.BatchNo,
                    TspName = x.TspName,
                    NumberOfTrainee = x.NumberOfTrainee,
                    TraineeId = x.TraineeId,
                    TraineeNo = x.TraineeNo,
                    TraineeName = x.TraineeName,
                    HourlyRate = x.HourlyRate,
                    TotalHours = x.TotalHours,
                    CompletedHours = (int)x.CompletedHours,
                    CompletedDays = x.CompletedDays,
                    WithDrawnDate = x.WithDrawnDate,
                    WithDrawnCause = x.WithDrawnCause,
                    LastAttendanceDate = x.LastAttendanceDate,
                    AccruedCourseHour = x.AccruedCourseHour,
                    AccruedDays = x.AccruedDays,
                    AmountPayable = (x.HourlyRate * x.AccruedCourseHour) * 0.9M,
                    AmountPayablePc = x.AccruedCourseHour * x.HourlyRate * Convert.ToDecimal(0.1002),
                    CumulativeRetentionAmount = x.CumulativeRetentionAmount + previousInvoiceDetails.Where(pid => pid.TraineeNo == x.TraineeNo)
                    .Select(pid => pid.CumulativeRetentionAmount).FirstOrDefault(),
                    CourseName = string.Format("{0} ({1})", roundCourse.Course.CourseName, roundCourse.Course.CourseId),
                    InvoiceHours = GetInvoiceStatus(batchId.FirstOrDefault()).Select(invh => invh.CompletedHours).ToArray(),
                    TransferDate = x.TransferDate,
                    TransferIndication = x.TransferIndication
                })
                .ToList();
        }

        /// <summary>
        /// Invoice group for trainees
        /// </summary>
        /// <param name="batchId"> Batch Ids.</param>
        /// <returns>
        /// Invoice.
        /// </returns>
        public List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, DateTime? fromDate, DateTime? toDate)
        {
            // Date-range overload without earlier rows. CumulativeRetentionAmount covers only this
            // range, and AmountPayable and AmountPayablePc are left unset.
            decimal classSessionHours = GetClassSessionHours(batchId.FirstOrDefault());
            RoundCourse roundCourse = this.GetRoundCourse(batchId.FirstOrDefault());

            // The key also holds AdjustedInvoiceNo, so a trainee's rows with different adjusted
            // invoice numbers produce separate output rows. InvoiceHours lists the completed hours
            // of every non-deleted invoice of the first batch, whatever the date range.
            return GetInvoiceDetail(batchId, fromDate, toDate)
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.WithDrawnDate,
                    invsum.TransferDate,
                    invsum.LastAttendanceDate,
                    invsum.TransferIndication,
                    invsum.WithDrawnCause,
                    invsum.AdjustedInvoiceNo,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnDate,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TotalHours,
                    key.HourlyRate,
                    key.TransferDate,
                    key.TransferIndication,
                    AccruedCourseHour = Convert.ToDecimal(group.Count()) * classSessionHours,
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Math.Round(Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * key.HourlyRate, 2) * Convert.ToDecimal(0.1),
                    key.AdjustedInvoiceNo,
                })
                .Select(x => new InvoiceTraineeSum
                {
                    BatchId = x.BatchId,
                    BatchNo = x.BatchNo,
                    TspName = x.TspName,
                    NumberOfTrainee = x.NumberOfTrainee,
                    TraineeId = x.TraineeId,
                    TraineeNo = x.TraineeNo,
                    TraineeName = x.TraineeName,
                    HourlyRate = x.HourlyRate,
                    TotalHours = x.TotalHours,
                    CompletedHours = (int)x.CompletedHours,
                    CompletedDays = x.CompletedDays,
                    WithDrawnDate = x.WithDrawnDate,
                    WithDrawnCause = x.WithDrawnCause,
                    LastAttendanceDate = x.LastAttendanceDate,
                    AccruedCourseHour = x.AccruedCourseHour,
                    AccruedDays = x.AccruedDays,
                    CumulativeRetentionAmount = x.CumulativeRetentionAmount,
                    CourseName = string.Format("{0} ({1})", roundCourse.Course.CourseName, roundCourse.Course.CourseId),
                    InvoiceHours = GetInvoiceStatus(batchId.FirstOrDefault()).Select(invh => invh.CompletedHours).ToArray(),
                    TransferDate = x.TransferDate,
                    TransferIndication = x.TransferIndication,
                    AdjustedInvoiceNo = x.AdjustedInvoiceNo,
                })
                .ToList();
        }

        /// <summary>
        /// Hour-range overload. It adds earlier retention like the fromHours overload, but it
        /// limits InvoiceHours to invoices whose running total does not exceed toHours.
        /// </summary>
        public List<InvoiceTraineeSum> GetInvoiceTraineeSum(int[] batchId, decimal fromHours,
            decimal toHours)
        {
            // As in the other overloads, only the first batch id sets the session length and
            // course name shared by all output rows.
            decimal classSessionHours = GetClassSessionHours(batchId.FirstOrDefault());
            RoundCourse roundCourse = this.GetRoundCourse(batchId.FirstOrDefault());

            // Earlier rows from hour 1 to fromHours, grouped per trainee with AdjustedInvoiceNo in
            // the key. If a trainee falls into several groups, the lookup below adds only the
            // first group's retention, found by TraineeNo.
            var previousInvoiceDetails = GetInvoiceDetail(batchId, 1, fromHours).ToList()
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.WithDrawnDate,
                    invsum.TransferDate,
                    invsum.WithDrawnCause,
                    invsum.LastAttendanceDate,
                    invsum.AdjustedInvoiceNo,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnDate,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TransferDate,
                    key.TotalHours,
                    key.HourlyRate,
                    AccruedCourseHour = Convert.ToDecimal(group.Count()) * classSessionHours,
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Math.Round(Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * key.HourlyRate, 2) * Convert.ToDecimal(0.1),
                    key.AdjustedInvoiceNo,
                });

            // Running total of invoiced hours, built by a side effect inside Select. It is correct
            // only because ToList enumerates once and in the order the invoices were raised; a
            // second enumeration or a reordering would change Cumilative. For example, invoices of 40, 40
            // and 20 hours give 40, 80 and 100.
            decimal cumulativeHours = 0;
            var invoiceHours = GetInvoiceStatus(batchId.FirstOrDefault()).Select(invh => new { invh.CompletedHours, Cumilative = (cumulativeHours += invh.CompletedHours) }).ToList();


            // Current rows for the hour range fromHours to toHours; these are the rows that become
            // the output.
            List<InvoiceDetail> invoiceDetails = GetInvoiceDetail(batchId, fromHours, toHours);

            // Grouping and arithmetic match the date-range overloads. InvoiceHours keeps only
            // invoices whose running total is at or below toHours: with totals 40, 80 and 100 and
            // toHours 80, it holds 40 and 40. Retention is this range's amount plus the trainee's
            // earlier amount from previousInvoiceDetails, or plus 0 if none is found.
            return invoiceDetails
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.LastAttendanceDate,
                    invsum.WithDrawnDate,
                    invsum.TransferDate,
                    invsum.TransferIndication,
                    invsum.WithDrawnCause,
                    invsum.AdjustedInvoiceNo,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnDate,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TotalHours,
                    key.HourlyRate,
                    key.TransferDate,
                    key.TransferIndication,
                    AccruedCourseHour = Convert.ToDecimal(group.Count()) * classSessionHours,
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Math.Round(Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * key.HourlyRate, 2) * Convert.ToDecimal(0.1),
                    key.AdjustedInvoiceNo
                })
                .Select(x => new InvoiceTraineeSum
                {
                    BatchId = x.BatchId,
                    BatchNo = x.BatchNo,
                    TspName = x.TspName,
                    NumberOfTrainee = x.NumberOfTrainee,
                    TraineeId = x.TraineeId,
                    TraineeNo = x.TraineeNo,
                    TraineeName = x.TraineeName,
                    HourlyRate = x.HourlyRate,
                    TotalHours = x.TotalHours,
                    CompletedHours = (int)x.CompletedHours,
                    CompletedDays = x.CompletedDays,
                    LastAttendanceDate = x.LastAttendanceDate,
                    WithDrawnDate = x.WithDrawnDate,
                    WithDrawnCause = x.WithDrawnCause,
                    TransferDate = x.TransferDate,
                    AccruedCourseHour = x.AccruedCourseHour,
                    AccruedDays = x.AccruedDays,
                    CumulativeRetentionAmount = x.CumulativeRetentionAmount + previousInvoiceDetails.Where(pid => pid.TraineeNo == x.TraineeNo)
                    .Select(pid => pid.CumulativeRetentionAmount).FirstOrDefault(),
                    CourseName = string.Format("{0} ({1})", roundCourse.Course.CourseName, roundCourse.Course.CourseId),
                    InvoiceHours = invoiceHours.Where(invoice => invoice.Cumilative <= toHours).Select(invh => invh.CompletedHours).ToArray(),
                    TransferIndication = x.TransferIndication,
                    AdjustedInvoiceNo = x.AdjustedInvoiceNo,
                }).ToList();
        }


        /// <summary>
        /// Variant fed by GetCfInvoiceDetail. Accrued hours are the actual hours summed rather than
        /// sessions × session length, retention is always output as 0, and rows are sorted by
        /// TraineeNo.
        /// </summary>
        public List<InvoiceTraineeSum> GetCfInvoiceTraineeSum(int[] batchId, decimal fromHours,
            decimal toHours)
        {
            // Session length is used here only to turn summed hours into CompletedDays, for
            // example 13 / 5 = 2.6.
            decimal classSessionHours = GetClassSessionHours(batchId.FirstOrDefault());
            RoundCourse roundCourse = this.GetRoundCourse(batchId.FirstOrDefault());
            decimal cumulativeHours = 0;
            // Running total of invoiced hours in raise order, built the same way as in the
            // hour-range overload, for the InvoiceHours filter below.
            var invoiceHours = GetInvoiceStatus(batchId.FirstOrDefault()).Select(invh => new { invh.CompletedHours, Cumilative = (cumulativeHours += invh.CompletedHours) }).ToList();

            // Rows for the hour range; the latest ActualDate among them sets the cut-off used for
            // withdrawal dates.
            List<InvoiceDetail> invoiceDetails = GetCfInvoiceDetail(batchId, fromHours, toHours);

            // Taken across all trainees' rows together, not per trainee, so every trainee is
            // compared against the same latest session date.
            var maxDateCalculate = invoiceDetails.Max(x => x.ActualDate);
            // For withdrawal cause 1, WithDrawnDate is kept only when it is on or before the
            // latest session date in range, and is otherwise set to null; other causes keep their
            // date. Example: rows of 5, 5 and 3 hours give AccruedCourseHour 13, AccruedDays 3 and
            // CompletedDays 2.6. The key leaves out TransferIndication and AdjustedInvoiceNo, so
            // those stay unset, and CourseName carries no course id here.
            return invoiceDetails
                .GroupBy(invsum => new
                {
                    invsum.BatchId,
                    invsum.BatchNo,
                    invsum.TspName,
                    invsum.NumberOfTrainee,
                    invsum.TraineeId,
                    invsum.TraineeNo,
                    invsum.TraineeName,
                    invsum.HourlyRate,
                    invsum.TotalHours,
                    invsum.LastAttendanceDate,
                    invsum.WithDrawnDate,
                    invsum.WithDrawnCause,
                    invsum.TransferDate,
                }, (key, group) => new
                {
                    key.BatchId,
                    key.BatchNo,
                    key.TspName,
                    key.NumberOfTrainee,
                    key.TraineeId,
                    key.TraineeNo,
                    key.TraineeName,
                    key.WithDrawnCause,
                    key.LastAttendanceDate,
                    key.TotalHours,
                    key.HourlyRate,
                    key.TransferDate,
                    AccruedCourseHour = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    AccruedDays = group.Count(),
                    CompletedHours = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours),
                    CompletedDays = group.Sum(inv => inv.ContactSessionHours + inv.HandSessionHours) / classSessionHours,
                    CumulativeRetentionAmount = Convert.ToDecimal(group.Sum(inv => (inv.ContactSessionHours + inv.HandSessionHours))) * Convert.ToDecimal(0.1) * key.HourlyRate,
                    WithDrawnDate = key.WithDrawnCause == 1 ? (key.WithDrawnDate <= maxDateCalculate ? key.WithDrawnDate : null) : key.WithDrawnDate,
                })
                .OrderBy(its => its.TraineeNo)
                .Select(x => new InvoiceTraineeSum
                {
                    BatchId = x.BatchId,
                    BatchNo = x.BatchNo,
                    TspName = x.TspName,
                    NumberOfTrainee = x.NumberOfTrainee,
                    TraineeId = x.TraineeId,
                    TraineeNo = x.TraineeNo,
                    TraineeName = x.TraineeName,
                    HourlyRate = x.HourlyRate,
                    TotalHours = x.TotalHours,
                    CompletedHours = (int)x.CompletedHours,
                    CompletedDays = x.CompletedDays,
                    LastAttendanceDate = x.LastAttendanceDate,
                    WithDrawnDate = x.WithDrawnDate,
                    WithDrawnCause = x.WithDrawnCause,
                    TransferDate = x.TransferDate,
                    AccruedCourseHour = x.AccruedCourseHour,
                    AccruedDays = x.AccruedDays,
                    CumulativeRetentionAmount = 0,
                    CourseName = roundCourse.Course.CourseName,
                    InvoiceHours = invoiceHours.Where(invoice => invoice.Cumilative <= toHours).Select(invh => invh.CompletedHours).ToArray(),
                }).ToList();
        }

        /// <summary>
        /// Plain lookup by key through the adjustment repository.
        /// </summary>
        public InvoiceAdjustment invoiceAdjustmentGetById(int id)
        {
            return invoiceAdjustmentRepository.GetById(id);
        }

        /// <summary>
        /// A null adjustment is rejected before it reaches the repository.
        /// </summary>
        public void InvoiceAdjustmentInsert(InvoiceAdjustment model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("invoiceAdjustment");
            }
            invoiceAdjustmentRepository.Insert(model);
        }

        /// <summary>
        /// A null adjustment is rejected before it reaches the repository.
        /// </summary>
        public void InvoiceAdjustmentUpdate(InvoiceAdjustment model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("invoiceAdjustment");
            }
            invoiceAdjustmentRepository.Update(model);
        }

        /// <summary>
        /// A null adjustment is rejected before any row is touched.
        /// </summary>
        public void InvoiceAdjustmentDelete(InvoiceAdjustment model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("invoiceAdjustment");
            }

            // ToList copies the detail collection first, so deleting entries does not alter the
            // collection being iterated. Details go before the adjustment itself.
            foreach (var invoiceAdjustmentDetail in model.InvoiceAdjustmentDetails.ToList())
            {
                invoiceAdjustmentDetailRepository.Delete(invoiceAdjustmentDetail);
            }

            invoiceAdjustmentRepository.Delete(model);
        }

        /// <summary>
        /// Passes the predicate to the repository and returns a deferred query; the caller decides
        /// when it runs.
        /// </summary>
        public IQueryable<InvoiceAdjustment> invoiceAdjustmentSearch(Expression<Func<InvoiceAdjustment, bool>> predicate)
        {
            return invoiceAdjustmentRepository.Search(predicate);
        }

        /// <summary>
        /// Builds an unsaved adjustment for withdrawn trainees in currentInvoice. It adds one line
        /// per earlier stored invoice detail that has no adjustment yet, plus one line per current
        /// trainee that has none. Each line deducts half of the 0.9-scaled accrued amount.
        /// </summary>
        public InvoiceAdjustment GetInvoiceAdjustment(List<InvoiceTraineeSum> currentInvoice, DateTime invoiceLastDate)
        {
            // A trainee qualifies when WithDrawnDate is set, the withdrawal cause is neither 9 nor
            // 10, and the last attendance is on or before invoiceLastDate. Each qualifying sum row
            // is mapped to whether any stored adjustment detail already has its TraineeNo, which
            // runs one query per trainee.
            var adjustmentApplicable = currentInvoice
                .Where(x => x.WithDrawnDate != null
                && (x.WithDrawnCause != 9 && x.WithDrawnCause != 10) && x.LastAttendanceDate <= invoiceLastDate)
                                                                    .Select(t => t)
                                                                    .ToDictionary(t => t, t =>
                                                                        invoiceAdjustmentDetailRepository.Table.Any(x => t.TraineeNo == x.TraineeNo));

            // Same filter as above, reduced to trainee numbers. It stays deferred and is read when
            // the stored-detail query below runs.
            var traineeNos = currentInvoice
                .Where(x => x.WithDrawnDate != null
                && (x.WithDrawnCause != 9 && x.WithDrawnCause != 10) && x.LastAttendanceDate <= invoiceLastDate).Select(x => x.TraineeNo);

            // Stored invoice details for those trainees, limited to courses whose CourseType is
            // above CF's value. Each row maps to true when the trainee already has an adjustment
            // detail, again with one query per row. A trainee with several earlier invoices
            // contributes several rows.
            var invoiceDetails = invoiceStatusDetailRepository.Table.Where(x => traineeNos.Contains(x.TraineeNo) && x.InvoiceStatus.Batch.RoundCourse.Course.CourseType > (int)CourseType.CF)
                                                             .Select(t => t)
                                                             .ToDictionary(t => t, t =>
                                                                     {
                                                                         if (!invoiceAdjustmentDetailRepository.Table.Any(x => t.TraineeNo == x.TraineeNo))
                                                                             return false;
                                                                         return true;
                                                                     });

            // One line per stored detail of a not-yet-adjusted trainee, in invoice then trainee
            // order. It reuses the invoice number and the stored TSP payable, and deducts half of
            // it: 450 gives 225. The withdrawal date comes from the trainee's qualifying row in
            // currentInvoice.
            var adjustmentDetailNotAvailable = invoiceDetails.Where(x => x.Value == false).OrderBy(x => x.Key.InvoiceStatusId).ThenBy(x => x.Key.TraineeNo)
                                               .Select(x => new InvoiceAdjustmentDetail
                                               {
                                                   BatchId = x.Key.InvoiceStatus.BatchId,
                                                   TraineeNo = x.Key.TraineeNo.ToString(),
                                                   InvoiceNo = x.Key.InvoiceStatus.InvoiceStatusExtend.InvoiceNo,
                                                   AccruedHours = x.Key.AccruedCourseHours,
                                                   AccruedAmount = x.Key.AmountPayableTsp,
                                                   Deduction = x.Key.AmountPayableTsp * 0.5M,
                                                   WithdrawnDate = adjustmentApplicable.Where(y => y.Key.TraineeNo == x.Key.TraineeNo).FirstOrDefault().Key.WithDrawnDate.Value,
                                               }).ToList();

            // One line per current trainee without an adjustment: AccruedAmount is round(40 ×
            // 12.50 × 0.9, 2) = 450.00, and Deduction is 225.00. InvoiceNo is one more than the
            // highest stored invoice number among unadjusted rows, so numbers 1 and 2 give 3. With
            // no such rows it is 1.
            var adjustmentDetailAvailable = adjustmentApplicable.Where(x => x.Value == false).Select(
                                                 x => new InvoiceAdjustmentDetail
                                                 {
                                                     BatchId = x.Key.BatchId,
                                                     TraineeNo = x.Key.TraineeNo,
                                                     AccruedHours = (int)x.Key.AccruedCourseHour,
                                                     AccruedAmount = Math.Round(x.Key.AccruedCourseHour * x.Key.HourlyRate * 0.9M, 2),
                                                     Deduction = Math.Round(x.Key.AccruedCourseHour * x.Key.HourlyRate * 0.9M, 2) * 0.5M,
                                                     WithdrawnDate = x.Key.WithDrawnDate.Value,
                                                     InvoiceNo = invoiceDetails.Any(y => y.Value == false) ? invoiceDetails.Where(y => y.Value == false).Max(y => y.Key.InvoiceStatus.InvoiceStatusExtend.InvoiceNo) + 1 : 1
                                                 }).ToList();
            // Union drops lines that compare equal under the detail type's equality. It is applied
            // twice, once for the list and once for the total, so both describe the same set. The
            // total is the sum of all deductions, while AdjustmentAmount starts at 0. Nothing is
            // saved here.
            var adjustment = new InvoiceAdjustment()
            {
                AdjustmentAmount = 0,
                InvoiceAdjustmentDetails = adjustmentDetailNotAvailable.Union(adjustmentDetailAvailable).ToList(),
                TotalAdjustmentAmount = adjustmentDetailNotAvailable.Union(adjustmentDetailAvailable).Sum(x => x.Deduction),
            };

            return adjustment;
        }

        /// <summary>
        /// Same selection as GetInvoiceAdjustment, with two differences: stored details are not
        /// filtered by course type, and each line deducts the full accrued amount rather than half
        /// of a 0.9-scaled amount.
        /// </summary>
        public InvoiceAdjustment GetCfInvoiceAdjustment(List<InvoiceTraineeSum> currentInvoice, DateTime invoiceLastDate)
        {
            // Qualifying trainees and their existing-adjustment flag, chosen by the same
            // withdrawal rules as the non-CF builder.
            var adjustmentApplicable = currentInvoice
                .Where(x => x.WithDrawnDate != null
                && (x.WithDrawnCause != 9 && x.WithDrawnCause != 10) && x.LastAttendanceDate <= invoiceLastDate)
                                                                    .Select(t => t)
                                                                    .ToDictionary(t => t, t =>
                                                                        invoiceAdjustmentDetailRepository.Table.Any(x => t.TraineeNo == x.TraineeNo));

            // Trainee numbers of the qualifying rows; deferred until the stored-detail query
            // enumerates them.
            var traineeNos = currentInvoice
                .Where(x => x.WithDrawnDate != null
                && (x.WithDrawnCause != 9 && x.WithDrawnCause != 10) && x.LastAttendanceDate <= invoiceLastDate).Select(x => x.TraineeNo);

            // Every stored invoice detail of those trainees in any course, each flagged by whether
            // the trainee already has an adjustment detail.
            var invoiceDetails = invoiceStatusDetailRepository.Table.Where(x => traineeNos.Contains(x.TraineeNo))
                                                             .Select(t => t)
                                                             .ToDictionary(t => t, t =>
                                                             {
                                                                 if (!invoiceAdjustmentDetailRepository.Table.Any(x => t.TraineeNo == x.TraineeNo))
                                                                     return false;
                                                                 return true;
                                                             });

            // Stored amounts are deducted in full: a stored TSP payable of 162.50 yields a
            // deduction of 162.50.
            var adjustmentDetailNotAvailable = invoiceDetails.Where(x => x.Value == false).OrderBy(x => x.Key.InvoiceStatusId).ThenBy(x => x.Key.TraineeNo)
                                               .Select(x => new InvoiceAdjustmentDetail
                                               {
                                                   BatchId = x.Key.InvoiceStatus.BatchId,
                                                   TraineeNo = x.Key.TraineeNo.ToString(),
                                                   InvoiceNo = x.Key.InvoiceStatus.InvoiceStatusExtend.InvoiceNo,
                                                   AccruedHours = x.Key.AccruedCourseHours,
                                                   AccruedAmount = x.Key.AmountPayableTsp,
                                                   Deduction = x.Key.AmountPayableTsp,
                                                   WithdrawnDate = adjustmentApplicable.Where(y => y.Key.TraineeNo == x.Key.TraineeNo).FirstOrDefault().Key.WithDrawnDate.Value,
                                               }).ToList();

            // Current lines use round(hours × rate, 2) with no 0.9 factor: 13 × 12.50 gives
            // 162.50, all of it deducted. The invoice number follows the same highest-plus-one
            // rule, with 1 when there are no unadjusted rows.
            var adjustmentDetailAvailable = adjustmentApplicable.Where(x => x.Value == false).Select(
                                                 x => new InvoiceAdjustmentDetail
                                                 {
                                                     BatchId = x.Key.BatchId,
                                                     TraineeNo = x.Key.TraineeNo,
                                                     AccruedHours = (int)x.Key.AccruedCourseHour,
                                                     AccruedAmount = Math.Round(x.Key.AccruedCourseHour * x.Key.HourlyRate, 2),
                                                     Deduction = Math.Round(x.Key.AccruedCourseHour * x.Key.HourlyRate, 2),
                                                     WithdrawnDate = x.Key.WithDrawnDate.Value,
                                                     InvoiceNo = invoiceDetails.Any(y => y.Value == false) ? invoiceDetails.Where(y => y.Value == false).Max(y => y.Key.InvoiceStatus.InvoiceStatusExtend.InvoiceNo) + 1 : 1
                                                 }).ToList();
            // Lines and total are built the same way as in the non-CF builder, and the object is
            // returned unsaved.
            var adjustment = new InvoiceAdjustment()
            {
                AdjustmentAmount = 0,
                InvoiceAdjustmentDetails = adjustmentDetailNotAvailable.Union(adjustmentDetailAvailable).ToList(),
                TotalAdjustmentAmount = adjustmentDetailNotAvailable.Union(adjustmentDetailAvailable).Sum(x => x.Deduction),
            };

            return adjustment;
        }

        /// <summary>
        /// Passes the predicate to the detail repository and returns a deferred query.
        /// </summary>
        public IQueryable<InvoiceAdjustmentDetail> invoiceAdjustmentDetailSearch(Expression<Func<InvoiceAdjustmentDetail, bool>> predicate)
        {
            return invoiceAdjustmentDetailRepository.Search(predicate);
        }

        /// <summary>
        /// Get sum of the completed hour uptill now.
        /// </summary>
        /// 
        /// <param name="batchId">
        /// course batchId
        /// </param>
        /// 
        /// <returns>
        /// Total completed hours.
        /// </returns>
        /// 
        public decimal GetCourseCompletedHours(int batchId)
        {
            // Loads every non-deleted invoice of the batch and sums CompletedHours in memory; for
            // example, invoices of 40 and 40 hours give 80.
            var invoices = invoiceStatusRepository.Table.Where(invs => invs.BatchId == batchId && invs.Deleted == false).ToList();
            if (invoices.Any())
            {
                // Deleted invoices were filtered out above, so they never add to the total.
                return invoices.Sum(invs => invs.CompletedHours);
            }
            else
            {
                // A batch with no live invoices reports zero completed hours.
                return decimal.Zero;
            }
        }

        /// <summary>
        /// Unlike GetInvoices, this returns rows of every batch with no Deleted filter. The flag
        /// only adds eager loading of the batch, its provider and the extension.
        /// </summary>
        public IQueryable<InvoiceStatus> GetAllInvoices(bool inculde = false)
        {
            var query = invoiceStatusRepository.Table;
            if (inculde)
            {
                // Include loads these navigation properties in the same query, so reading them
                // later needs no extra round trips.
                query = query.Include(x => x.Batch)
                          .Include(x => x.Batch.TrainingServiceProvider)
                          .Include(x => x.InvoiceStatusExtend);

            }

            return query;
        }

        /// <summary>
        /// Same filter and order as GetInvoiceStatus. The flag eager-loads the extension,
        /// adjustment, batch, round course and course before the list is materialised.
        /// </summary>
        public List<InvoiceStatus> GetInvoices(int batchId, bool include = false)
        {
            var query = invoiceStatusRepository.Table;
            if (include)
            {
                query = query.Include(x => x.InvoiceStatusExtend)
                            .Include(x => x.InvoiceAdjustment)
                            .Include(x => x.Batch)
                            .Include(x => x.Batch.RoundCourse)
                            .Include(x => x.Batch.RoundCourse.Course);
            }

            // Filtering and ordering are applied after the Includes, so eager loading does not
            // change which rows come back or their order.
            query = query.Where(invs => invs.BatchId == batchId && invs.Deleted == false).OrderBy(invs => invs.RaisedDate).ThenBy(invs => invs.Id);

            return query.ToList();
        }

        /// <summary>
        /// Returns a invoice status by its id.
        /// </summary>
        /// 
        /// <param name="id">
        /// Invoice Id.
        /// </param>
        /// 
        /// <returns>
        /// Invoice status.
        /// </returns>
        public InvoiceStatus GetById(int id)
        {
            // Plain lookup by key; Deleted invoices are returned too.
            return invoiceStatusRepository.GetById(id);
        }

        /// <summary>
        /// Insert an invoice status into the database.
        /// </summary>
        /// 
        /// <param name="model">
        /// Invoice status.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Invoice status is null.
        /// </exception>
        public void Insert(InvoiceStatus model)
        {
            // A null invoice status is rejected before it reaches the repository.
            if (model == null)
            {
                throw new ArgumentNullException("InvoiceStatus");
            }

            invoiceStatusRepository.Insert(model);
        }

        /// <summary>
        /// Update an invoice status in the database.
        /// </summary>
        /// 
        /// <param name="model">
        /// Invoice status.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// Invoice status is null.
        /// </exception>
        public void Update(InvoiceStatus model)
        {
            // A null invoice status is rejected before it reaches the repository.
            if (model == null)
            {
                throw new ArgumentNullException("InvoiceStatus");
            }

            invoiceStatusRepository.Update(model);
        }

        /// <summary>
        /// Delete an invoice status and its details from the database.
        /// </summary>
        /// 
        /// <param name="model">
        /// Invoice status.
        /// </param>
        public void Delete(InvoiceStatus model)
        {
            // A null invoice status is rejected before any child row is deleted.
            if (model == null)
            {
                throw new ArgumentNullException("InvoiceStatus");
            }

            // The collections are copied with ToList before deleting, so removals do not disturb
            // the iteration. Details, the extension and the PC invoice details all go before the
            // invoice itself, which is removed last.
            foreach (var invoiceDetail in model.InvoiceStatusDetails.ToList())
            {
                invoiceStatusDetailRepository.Delete(invoiceDetail);
            }

            // An invoice may have no extension, in which case only the other children are removed.
            if (model.InvoiceStatusExtend != null)
            {
                invoiceStatusExtendRepository.Delete(model.InvoiceStatusExtend);
            }

            foreach (var pcInvoiceDetail in model.PcInvoiceDetails.ToList())
            {
                pcInvoiceDetailRepository.Delete(pcInvoiceDetail);
            }

            invoiceStatusRepository.Delete(model);
        }

        /// <summary>
        /// Searches invoice statuses.
        /// </summary>
        /// 
        /// <param name="predicate">
        /// Predicate.
        /// </param>
        /// 
        /// <returns>
        /// Invoice status query.
        /// </returns>
        public IQueryable<InvoiceStatus> Search(Expression<Func<InvoiceStatus, bool>> predicate)
        {
            // Passes the predicate to the repository; the filter is not combined with a Deleted
            // check.
            return invoiceStatusRepository.Search(predicate);
        }

        /// <summary>
        /// Get the invoice sequence number for the given invoice id.
        /// </summary>
        public int InvoiceNo(int invoiceId, int batchId)
        {
            // The sequence number is the count of the batch's invoices whose Id is at or below
            // invoiceId, deleted ones included: with Ids 4, 9 and 15, invoiceId 9 gives 2. When no
            // Id qualifies, the result is 1.
            var query = invoiceStatusRepository.Table.Where(x => x.BatchId == batchId && x.Id <= invoiceId);

            if (query.Any())
            {
                return query.Count();
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Assigns the summary's next sequence number within its round and its formatted invoice
        /// number, then inserts it.
        /// </summary>
        public void InsertPcInvoiceSummary(PcInvoiceSummary model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PcInvoiceSummary");
            }

            // All stored summaries of the same round; their highest InvoiceId sets the next
            // number.
            var detail = pcInvoiceSummaryRepository.Table.Where(x => x.RoundId == model.RoundId);
            // Starting number used only when a round has no summaries yet: rounds 32 to 36 start
            // at fixed values from this chain, and every other round starts at 1.
            var min = model.RoundId == 32 ? 27 : model.RoundId == 33 ? 26 : model.RoundId == 34 ? 21 : model.RoundId == 35 ? 11 : model.RoundId == 36 ? 5 : 1;
            // Example: round 33 with no summaries gets 26; with a highest InvoiceId of 30 it gets
            // 31.
            int invoiceId = detail.Any() ? detail.Max(x => x.InvoiceId) + 1 : min;

            model.InvoiceId = invoiceId;
            // The number is padded to at least two digits: round 33 with id 5 gives "STC/R33/05",
            // and id 123 gives "STC/R33/123".
            model.InvoiceNo = string.Format("STC/R{0}/{1:00}", model.RoundId, invoiceId);

            pcInvoiceSummaryRepository.Insert(model);
        }

        /// <summary>
        /// Delete a invoice summary from the database.
        /// </summary>
        /// 
        /// <param name="model">
        /// Pc invoice summary.
        /// </param>
        public void DeletePcInvoiceSummary(PcInvoiceSummary model)
        {
            // A null summary is rejected before any detail row is deleted.
            if (model == null)
            {
                throw new ArgumentNullException("PcInvoiceSummary");
            }

            // The details are copied with ToList before deleting, then the summary itself is
            // removed last.
            foreach (var pcInvoiceDetail in model.PcInvoiceDetails.ToList())
            {
                pcInvoiceDetailRepository.Delete(pcInvoiceDetail);
            }
            pcInvoiceSummaryRepository.Delete(model);
        }

        /// <summary>
        /// Get list of Pc invoice summary.
        /// </summary>
        /// 
        /// <returns>
        /// List of invoice summary.
        /// </returns>
        public IQueryable<PcInvoiceSummary> GetAllPcInvoiceSummary()
        {
            // Returns the whole table as a deferred query for the caller to filter.
            return pcInvoiceSummaryRepository.Table;
        }

        /// <summary>
        /// Returns a pc invoice summary by its id.
        /// </summary>
        /// 
        /// <param name="id">
        /// Invoice Id.
        /// </param>
        /// 
        /// <returns>
        /// Pc Invoice summary.
        /// </returns>
        public PcInvoiceSummary GetPcInvoiceSummaryById(int id)
        {
            // Plain lookup by key through the summary repository.
            return pcInvoiceSummaryRepository.GetById(id);
        }

        /// <summary>
        /// With the flag set, each detail's summary, invoice, and that invoice's adjustment, batch
        /// and extension are loaded in the same query.
        /// </summary>
        public IQueryable<PcInvoiceDetail> GetAllPcInvoiceDetail(bool inclued = false)
        {
            var query = pcInvoiceDetailRepository.Table;
            if (inclued)
            {
                query = query.Include(x => x.PcInvoiceSummary)
                    .Include(x => x.InvoiceStatus)
                    .Include(x => x.InvoiceStatus.InvoiceAdjustment)
                    .Include(x => x.InvoiceStatus.Batch)
                    .Include(x => x.InvoiceStatus.InvoiceStatusExtend);
            }

            return query;
        }

        /// <summary>
        /// Delete the invoice detail.
        /// </summary>
        /// <param name="model">Invoice detail.</param>
        public void DeleteInvoiceStatusDetail(InvoiceStatusDetail model)
        {
            // A null detail is rejected before it reaches the repository.
            if (model == null)
            {
                throw new ArgumentNullException("InvoiceStatusDetail");
            }
            invoiceStatusDetailRepository.Delete(model);
        }

        public void DeleteInvoiceStatusDetailByInvoiceStatusId(int invoiceStatusId)
        {
            // Deletes each detail row whose InvoiceStatusId matches; when none match, nothing
            // happens.
            var invoiceStatusDetails = invoiceStatusDetailRepository.GetAll().Where(x => x.InvoiceStatusId == invoiceStatusId);
            foreach (var invoiceStatusDetail in invoiceStatusDetails)
            {
                invoiceStatusDetailRepository.Delete(invoiceStatusDetail);
            }
        }

        public IQueryable<InvoiceStatusDetail> GetAllIvoicesDetail()
        {
            // The identity Select leaves the rows unchanged and returns the table as a deferred
            // query.
            return invoiceStatusDetailRepository.Table.Select(invoiceDetail => invoiceDetail);
        }

        public void DeleteInvoiceStatusDetail(InvoiceStatusExtend model)
        {
            // This overload of DeleteInvoiceStatusDetail takes an extension and deletes that
            // extension row; a null argument is rejected first.
            if (model == null)
            {
                throw new ArgumentNullException("InvoiceStatusExtend");
            }
            invoiceStatusExtendRepository.Delete(model);
        }

        public void DeleteInvoiceStatusExtendByInvoiceStatusId(int invoiceStatusId)
        {
            // Looks up invoice statuses by Id and deletes each one's extension through the
            // extension repository; the invoice status row itself stays.
            var invoiceStatusExtends = invoiceStatusRepository.GetAll().Where(x => x.Id == invoiceStatusId);
            foreach (var invoiceStatusExtend in invoiceStatusExtends)
            {
                invoiceStatusExtendRepository.Delete(invoiceStatusExtend.InvoiceStatusExtend);
            }
        }
    }
}
