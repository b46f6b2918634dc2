using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using System.Data.Entity;

namespace BRARERIX.Service.Transaction.Invoice
{
    /// <summary>
    /// Invoice detail rows (one per trainee per held class), matured schedules, stored trainee
    /// rows and invoice lists.
    /// </summary>
    public partial class InvoiceService
    {
        /// <summary>
        /// Attendance codes counted as present (0 present, 5 grace) and as absent (1 absent,
        /// 6 grace and leave).
        /// </summary>
        private static readonly int[] presentStatus = { (int)AttendanceStatus.Present, (int)AttendanceStatus.Late };
        private static readonly int[] absentStatus = { (int)AttendanceStatus.Absent, (int)AttendanceStatus.Incomplete };

        /// <summary>
        /// Detail rows of the classes held from fromDate to toDate (whole days; a null bound is
        /// open).
        /// </summary>
        public List<InvoiceDetail> GetInvoiceDetail(int[] batchId, DateTime? fromDate, DateTime? toDate)
        {
            var invoiceDetails = new List<InvoiceDetail>();
            foreach (int id in batchId)
            {
                invoiceDetails.AddRange(GetBatchInvoiceDetail(id, false, (css, startHour, endHour) =>
                    (!fromDate.HasValue || css.ActualDate.Value.Date >= fromDate.Value.Date)
                    && (!toDate.HasValue || css.ActualDate.Value.Date <= toDate.Value.Date)));
            }

            GetAdjustedTrainees(invoiceDetails);
            return invoiceDetails;
        }

        /// <summary>
        /// Detail rows of every class the batch has held; the concrete shape is List&lt;InvoiceDetail&gt;.
        /// </summary>
        public object GetInvoiceDetail(int batchId)
        {
            return GetInvoiceDetail(new[] { batchId }, null, null);
        }

        /// <summary>
        /// Detail rows of the classes that lie wholly within hours fromHours to toHours of the
        /// batch, counted from hour 1 over the held classes in the order they were held. With 4
        /// hours a class, hours 1 to 8 are the first two classes and hours 9 (or 8) to 12 the
        /// third.
        /// </summary>
        public List<InvoiceDetail> GetInvoiceDetail(int[] batchId, decimal fromHours, decimal toHours)
        {
            var invoiceDetails = new List<InvoiceDetail>();
            foreach (int id in batchId)
            {
                invoiceDetails.AddRange(GetBatchInvoiceDetail(id, false, (css, startHour, endHour) => startHour >= fromHours - 1 && endHour <= toHours));
            }

            GetAdjustedTrainees(invoiceDetails);
            return invoiceDetails;
        }

        /// <summary>
        /// Hour-range detail rows of a computer fundamentals course, where each class carries the
        /// hours of its line of the course outline.
        /// </summary>
        private List<InvoiceDetail> GetCfInvoiceDetail(int[] batchId, decimal fromHours, decimal toHours)
        {
            var invoiceDetails = new List<InvoiceDetail>();
            foreach (int id in batchId)
            {
                invoiceDetails.AddRange(GetBatchInvoiceDetail(id, true, (css, startHour, endHour) => startHour >= fromHours - 1 && endHour <= toHours));
            }

            GetAdjustedTrainees(invoiceDetails);
            return invoiceDetails;
        }

        /// <summary>
        /// One row per attendance of a trainee of the batch at a held class that the include
        /// test keeps. The test gets each class with the batch hours before and after it. A
        /// withdrawn trainee has no rows for classes held after the withdrawal date.
        /// </summary>
        private List<InvoiceDetail> GetBatchInvoiceDetail(int batchId, bool cf, Func<ClassSchedule, decimal, decimal, bool> include)
        {
            Batch batch = this.batchRepository.GetById(batchId);
            RoundCourse roundCourse = batch.RoundCourse;
            var courseSchedules = GetCourseSchedules(batch.RoundCourseId);
            var serials = courseSchedules.Select((cs, index) => new { cs.Id, SerialNo = index + 1 }).ToDictionary(cs => cs.Id, cs => cs.SerialNo);

            // Held classes in the order they were held; classes of topics not in the outline
            // carry no hours and are left out.
            var classSchedules = new List<ClassSchedule>();
            decimal hours = 0;
            foreach (var classSchedule in classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate.HasValue && !css.Deleted)
                .OrderBy(css => css.ActualDate).ThenBy(css => css.Id).ToList())
            {
                int serialNo;
                if (!serials.TryGetValue(classSchedule.CourseScheduleId, out serialNo))
                {
                    continue;
                }

                decimal startHour = hours;
                hours += GetTopicHours(roundCourse, serialNo, cf).Sum();
                if (include(classSchedule, startHour, hours))
                {
                    classSchedules.Add(classSchedule);
                }
            }

            var classIds = classSchedules.Select(css => css.Id).ToList();
            var attendances = dailyAttendanceRepository.Search(da => classIds.Contains(da.ClassScheduleId) && !da.Deleted && !da.TraineeBatch.Deleted)
                .Include(da => da.TraineeBatch.Trainee)
                .ToList();

            // The latest withdrawal of each trainee, and the transfers into or out of the batch.
            var withdrawls = traineeWithdrawlRepository.Search(tw => tw.TraineeBatch.BatchId == batchId && !tw.Deleted).ToList()
                .GroupBy(tw => tw.TraineeBatchId)
                .ToDictionary(g => g.Key, g => g.OrderByDescending(tw => tw.WithDrawlDate).First());
            var transfers = traineeTransferRepository.Search(tt => !tt.Deleted && (tt.FromTraineeBatch.BatchId == batchId || tt.ToTraineeBatch.BatchId == batchId))
                .Include(tt => tt.FromTraineeBatch.Batch)
                .Include(tt => tt.ToTraineeBatch.Batch)
                .ToList();

            var classById = classSchedules.ToDictionary(css => css.Id);
            decimal classSessionHours = roundCourse.Course.ContactSessionHours + roundCourse.Course.HandSessionHours;
            var invoiceDetails = new List<InvoiceDetail>();
            foreach (var attendance in attendances)
            {
                var classSchedule = classById[attendance.ClassScheduleId];
                int serialNo = serials[classSchedule.CourseScheduleId];
                var courseSchedule = courseSchedules[serialNo - 1];
                decimal[] topicHours = GetTopicHours(roundCourse, serialNo, cf);

                TraineeWithdrawl withdrawl;
                withdrawls.TryGetValue(attendance.TraineeBatchId, out withdrawl);
                if (withdrawl != null && classSchedule.ActualDate.Value.Date > withdrawl.WithDrawlDate.Date)
                {
                    continue;
                }

                var transferOut = transfers.FirstOrDefault(tt => tt.FromTraineeBatchId == attendance.TraineeBatchId);
                var transferIn = transfers.FirstOrDefault(tt => tt.ToTraineeBatchId == attendance.TraineeBatchId);

                invoiceDetails.Add(new InvoiceDetail
                {
                    BatchId = batch.Id,
                    BatchNo = batch.BatchNo,
                    NumberOfTrainee = batch.NumberOfTrainee,
                    TspId = batch.TrainingServiceProviderId,
                    TspName = batch.TrainingServiceProvider.Name,
                    CourseScheduleSerialNo = serialNo,
                    ContactSessionHours = topicHours[0],
                    HandSessionHours = topicHours[1],
                    HourlyRate = classSchedule.HourlyRate ?? roundCourse.HourlyRate,
                    TotalHours = classSessionHours,
                    CompetencyUnit = courseSchedule.CompetencyUnit,
                    CourseScheduleId = courseSchedule.Id,
                    ScheduleDate = courseSchedule.ScheduleDate,
                    ClassScheduleId = classSchedule.Id,
                    ActualDate = classSchedule.ActualDate,
                    DailyAttendanceId = attendance.Id,
                    TraineeBatchId = attendance.TraineeBatchId,
                    TraineeId = attendance.TraineeBatch.TraineeId,
                    TraineeNo = attendance.TraineeBatch.Trainee.TraineeNo,
                    TraineeName = attendance.TraineeBatch.Trainee.Name,
                    AttendanceStatus = attendance.AttendanceStatus,
                    LastAttendanceDate = withdrawl != null ? withdrawl.LastAttendace : null,
                    WithDrawnDate = withdrawl != null ? withdrawl.WithDrawlDate : (DateTime?)null,
                    WithDrawnCause = withdrawl != null ? withdrawl.WithDrawlCause : (int?)null,
                    TransferDate = transferOut != null ? transferOut.TransferDate : transferIn != null ? transferIn.ToTransferDate : (DateTime?)null,
                    TransferIndication = transferOut != null ? "To " + transferOut.ToTraineeBatch.Batch.BatchNo : transferIn != null ? "From " + transferIn.FromTraineeBatch.Batch.BatchNo : null,
                });
            }

            return invoiceDetails.OrderBy(invd => invd.TraineeNo).ThenBy(invd => invd.ActualDate).ToList();
        }

        /// <summary>
        /// The topics of a round course's outline in schedule order.
        /// </summary>
        private List<CourseSchedule> GetCourseSchedules(int roundCourseId)
        {
            return courseScheduleRepository.Search(cs => cs.RoundCourseId == roundCourseId && !cs.Deleted)
                .OrderBy(cs => cs.ScheduleDate).ThenBy(cs => cs.Id).ToList();
        }

        /// <summary>
        /// Contact and hands-on hours of the topic with the given serial: the course's session
        /// hours, or for a computer fundamentals course those of the outline line of that serial
        /// (none when there is no such line).
        /// </summary>
        private decimal[] GetTopicHours(RoundCourse roundCourse, int serialNo, bool cf)
        {
            if (!cf)
            {
                return new[] { roundCourse.Course.ContactSessionHours, roundCourse.Course.HandSessionHours };
            }

            var line = roundCourse.ComputerFundamentalsCourseDetails.FirstOrDefault(cfd => cfd.SerialNo == serialNo);
            return line != null ? new[] { line.ContactSessionHours, line.HandSessionHours } : new[] { decimal.Zero, decimal.Zero };
        }

        /// <summary>
        /// Stores the trainee rows of every invoice of the batch that has none yet. Each invoice
        /// covers the hours after those of the invoices raised before it; its rows take the fixed
        /// shares: 90% payable to the TSP and 10% retained (a computer fundamentals course pays
        /// all and retains nothing), and 10.02% for the PC.
        /// </summary>
        public void GetInvoiceTraineeSum(int batchId)
        {
            RoundCourse roundCourse = this.GetRoundCourse(batchId);
            bool cf = roundCourse.Course.CourseType <= (int)CourseType.CF;
            decimal fromHours = 0;
            foreach (var invoice in GetInvoices(batchId))
            {
                decimal toHours = fromHours + invoice.CompletedHours;
                if (!invoice.InvoiceStatusDetails.Any())
                {
                    var batchIds = new[] { batchId };
                    var invoiceDetails = cf ? GetCfInvoiceDetail(batchIds, fromHours + 1, toHours) : GetInvoiceDetail(batchIds, fromHours + 1, toHours);
                    var traineeSums = cf ? GetCfInvoiceTraineeSum(batchIds, fromHours + 1, toHours) : GetInvoiceTraineeSum(batchIds, fromHours + 1, toHours);
                    int serialNo = 0;
                    var invoiceStatusDetails = traineeSums.OrderBy(its => its.TraineeNo).Select(its =>
                    {
                        decimal amount = Math.Round(its.AccruedCourseHour * its.HourlyRate, 2);
                        return new InvoiceStatusDetail
                        {
                            SerialNo = ++serialNo,
                            InvoiceStatusId = invoice.Id,
                            TraineeId = its.TraineeId,
                            TraineeNo = its.TraineeNo,
                            TraineeName = its.TraineeName,
                            PresentCount = invoiceDetails.Count(invd => invd.TraineeId == its.TraineeId && presentStatus.Contains(invd.AttendanceStatus)),
                            AbsentCount = invoiceDetails.Count(invd => invd.TraineeId == its.TraineeId && absentStatus.Contains(invd.AttendanceStatus)),
                            WithdrawnDate = its.WithDrawnDate,
                            WithdrawnCause = its.WithDrawnCause.HasValue ? its.WithDrawnCause.Value.ToString() : null,
                            TransferDate = its.TransferDate,
                            TransferIndicator = its.TransferIndication,
                            AccruedCourseHours = (int)its.AccruedCourseHour,
                            AmountPayableFull = (double)amount,
                            AmountPayableTsp = cf ? amount : Math.Round(amount * 0.9M, 2),
                            RetentionAmount = cf ? 0 : (double)Math.Round(amount * 0.1M, 2),
                            CumulativeRetentionAmount = (double)its.CumulativeRetentionAmount,
                            AmountPayablePc = Math.Round(amount * 0.1002M, 2),
                        };
                    }).ToList();

                    invoiceStatusDetailRepository.Insert(invoiceStatusDetails);
                }

                fromHours = toHours;
            }
        }

        /// <summary>
        /// The trainee rows stored for the batch's invoices, by invoice and serial.
        /// </summary>
        public List<InvoiceStatusDetail> GetIvoicesDetailByBatch(int batchId)
        {
            return invoiceStatusDetailRepository.Table.Include(x => x.InvoiceStatus)
                .Where(x => x.InvoiceStatus.BatchId == batchId && x.InvoiceStatus.Deleted == false)
                .OrderBy(x => x.InvoiceStatusId).ThenBy(x => x.SerialNo)
                .ToList();
        }

        /// <summary>
        /// Invoices raised for batches of a round whose course is of the given type, from fromDate
        /// to todate (whole days; a null bound is open), by batch and raised date.
        /// </summary>
        public List<InvoiceStatus> GetInvoicesByRound(int roundId, int CourseType, DateTime? fromDate = null, DateTime? todate = null)
        {
            var query = invoiceStatusRepository.Table.Include(x => x.InvoiceStatusExtend)
                .Include(x => x.InvoiceAdjustment)
                .Include(x => x.Batch)
                .Include(x => x.Batch.TrainingServiceProvider)
                .Include(x => x.Batch.RoundCourse)
                .Include(x => x.Batch.RoundCourse.Course)
                .Where(invs => invs.Batch.RoundCourse.RoundId == roundId && invs.Batch.RoundCourse.Course.CourseType == CourseType && invs.Deleted == false);
            if (fromDate.HasValue)
            {
                DateTime from = fromDate.Value.Date;
                query = query.Where(invs => invs.RaisedDate >= from);
            }

            if (todate.HasValue)
            {
                DateTime to = todate.Value.Date.AddDays(1);
                query = query.Where(invs => invs.RaisedDate < to);
            }

            return query.OrderBy(invs => invs.Batch.BatchNo).ThenBy(invs => invs.RaisedDate).ThenBy(invs => invs.Id).ToList();
        }

        /// <summary>
        /// Sets AdjustedInvoiceNo on the rows of trainees already adjusted: the invoice number of
        /// their latest adjustment detail. Other rows keep 0.
        /// </summary>
        public void GetAdjustedTrainees(List<InvoiceDetail> invoiceDetails)
        {
            var adjustedInvoiceNos = GetAdjustedInvoiceNos(invoiceDetails.Select(invd => invd.TraineeNo));
            foreach (var invoiceDetail in invoiceDetails.Where(invd => invd.TraineeNo != null && adjustedInvoiceNos.ContainsKey(invd.TraineeNo)))
            {
                invoiceDetail.AdjustedInvoiceNo = adjustedInvoiceNos[invoiceDetail.TraineeNo];
            }
        }

        public void GetAdjustedTrainees(List<InvoiceTraineeSum> invoiceDetails)
        {
            var adjustedInvoiceNos = GetAdjustedInvoiceNos(invoiceDetails.Select(its => its.TraineeNo));
            foreach (var invoiceDetail in invoiceDetails.Where(its => its.TraineeNo != null && adjustedInvoiceNos.ContainsKey(its.TraineeNo)))
            {
                invoiceDetail.AdjustedInvoiceNo = adjustedInvoiceNos[invoiceDetail.TraineeNo];
            }
        }

        private Dictionary<string, int> GetAdjustedInvoiceNos(IEnumerable<string> traineeNos)
        {
            var traineeNoList = traineeNos.Where(no => no != null).Distinct().ToList();
            return invoiceAdjustmentDetailRepository.Table.Where(x => traineeNoList.Contains(x.TraineeNo)).ToList()
                .GroupBy(x => x.TraineeNo)
                .ToDictionary(g => g.Key, g => g.Max(x => x.InvoiceNo));
        }

        /// <summary>
        /// The topics of a computer fundamentals course at which its running hours reach one of
        /// the raise hours, each with whether the batch has held that class (the invoice up to
        /// that hour can be raised).
        /// </summary>
        public Dictionary<CourseSchedule, bool> IsMaturedClassScheduleByCfBatch(int batchId, int[] raiseHour)
        {
            return GetMaturedClassSchedules(batchId, raiseHour, true);
        }

        /// <summary>
        /// As above, with the raise hours of the batch's round course.
        /// </summary>
        public Dictionary<CourseSchedule, bool> IsMaturedClassScheduleByBatch(int batchId)
        {
            return GetMaturedClassSchedules(batchId, GetRaiseHours(batchId), false);
        }

        public Dictionary<CourseSchedule, bool> IsMaturedCfClassScheduleByBatch(int batchId)
        {
            return GetMaturedClassSchedules(batchId, GetRaiseHours(batchId), true);
        }

        /// <summary>
        /// The raise hours held as text on the round course, e.g. "40,80,120".
        /// </summary>
        private int[] GetRaiseHours(int batchId)
        {
            string raiseParameter = this.GetRoundCourse(batchId).InvoiceRaiseParameter ?? string.Empty;
            var raiseHours = new List<int>();
            foreach (string text in raiseParameter.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int raiseHour;
                if (int.TryParse(text, out raiseHour))
                {
                    raiseHours.Add(raiseHour);
                }
            }

            return raiseHours.ToArray();
        }

        private Dictionary<CourseSchedule, bool> GetMaturedClassSchedules(int batchId, int[] raiseHour, bool cf)
        {
            Batch batch = this.batchRepository.GetById(batchId);
            var held = new HashSet<int>(classScheduleRepository.Search(css => css.BatchId == batchId && css.ActualDate.HasValue && !css.Deleted)
                .Select(css => css.CourseScheduleId).ToList());

            var matured = new Dictionary<CourseSchedule, bool>();
            decimal hours = 0;
            int serialNo = 0;
            foreach (var courseSchedule in GetCourseSchedules(batch.RoundCourseId))
            {
                decimal startHour = hours;
                hours += GetTopicHours(batch.RoundCourse, ++serialNo, cf).Sum();
                if (raiseHour.Any(rh => rh > startHour && rh <= hours))
                {
                    matured.Add(courseSchedule, held.Contains(courseSchedule.Id));
                }
            }

            return matured;
        }
    }
}
