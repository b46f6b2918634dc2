/*
 * Tests the invoice service's calculations over a batch built by AddBatch in January 2024. It
 * covers trainee sums and details by date or by course hours, matured schedules, withdrawal
 * adjustments, PC summary numbers and raise restrictions. Every held class is 4 hours at a rate of
 * 10, so one class is worth 40 per trainee before shares. T1 attends every held class, and T2
 * attends two before withdrawing on January 2. Rows are added straight to the database and each
 * test then calls the service on them, so every expected number follows from this fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Service.Transaction.Invoice;
using Xunit;

namespace BRARERIX.Tests
{
    public class InvoiceTests : TestDatabase
    {
        /// <summary>
        /// Fixed dates keep the date filters and the withdrawal day predictable.
        /// </summary>
        private static DateTime Jan(int day)
        {
            return new DateTime(2024, 1, day);
        }

        /// <summary>
        /// A batch with three topics of 4 hours (3 contact, 1 hands-on) at 10 an hour, the first
        /// `held` of them held on January 1, 2, 3. T1 is present at each; T2 is present, in grace,
        /// then absent, and withdrawn (cause 1) on January 2. A computer fundamentals course
        /// (type 0) has outline lines of 1.5, 2.5 and 2 hours.
        /// </summary>
        private static Batch AddBatch(int courseType = 1, int held = 3, string raiseHours = null, int roundId = 1, string batchNo = "B1")
        {
            // raiseHours is stored as the invoice raise parameter that the matured-schedule test
            // reads, in forms such as "8,12", "5" and "1;4".
            var roundCourse = new RoundCourse
            {
                RoundId = roundId, HourlyRate = 10, InvoiceRaiseParameter = raiseHours,
                Course = new Course { CourseId = "C1", CourseName = "Web", CourseType = courseType, ContactSessionHours = 3, HandSessionHours = 1 },
                ComputerFundamentalsCourseDetails = new List<ComputerFundamentalsCourseDetail>
                {
                    new ComputerFundamentalsCourseDetail { SerialNo = 1, ContactSessionHours = 1.5M },
                    new ComputerFundamentalsCourseDetail { SerialNo = 2, ContactSessionHours = 2, HandSessionHours = 0.5M },
                    new ComputerFundamentalsCourseDetail { SerialNo = 3, ContactSessionHours = 2 },
                },
            };
            var batch = Add(new Batch { BatchNo = batchNo, NumberOfTrainee = 2, RoundCourse = roundCourse, TrainingServiceProvider = new TrainingServiceProvider { Name = "TSP" } });
            var classIds = new List<long>();
            // All three topics are always created, but a class is held only for the first `held`
            // of them. With held 2, topic U3 has no class.
            for (int day = 1; day <= 3; day++)
            {
                var topic = Add(new CourseSchedule { RoundCourseId = roundCourse.Id, ScheduleDate = Jan(day), CompetencyUnit = "U" + day });
                if (day <= held)
                    classIds.Add(Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = topic.Id, ActualDate = Jan(day) }).Id);
            }

            // statuses is indexed per held class, so it must have at least one value per class.
            // Otherwise the loop throws.
            AddTrainee(batch, "T1", classIds, 0, 0, 0);
            var t2 = AddTrainee(batch, "T2", classIds, 0, 5, 1);
            // The withdrawal date and the last attendance are both January 2, which is the cut-off
            // the detail rows stop at.
            Add(new TraineeWithdrawl { TraineeBatchId = t2.Id, WithDrawlCause = 1, WithDrawlDate = Jan(2), LastAttendace = Jan(2) });
            return batch;
        }

        private static TraineeBatch AddTrainee(Batch batch, string traineeNo, List<long> classIds, params int[] statuses)
        {
            var traineeBatch = Add(new TraineeBatch { BatchId = batch.Id, CurrentBatch = true, Trainee = new Trainee { TraineeNo = traineeNo, Name = traineeNo } });
            for (int i = 0; i < classIds.Count; i++)
                Add(new DailyAttendance { TraineeBatchId = traineeBatch.Id, ClassScheduleId = classIds[i], AttendanceStatus = statuses[i] });
            return traineeBatch;
        }

        private static InvoiceStatus AddInvoice(Batch batch, decimal hours, DateTime raised, int invoiceNo = 1)
        {
            return Add(new InvoiceStatus { BatchId = batch.Id, CompletedHours = hours, RaisedDate = raised, InvoiceStatusExtend = new InvoiceStatusExtend { InvoiceNo = invoiceNo } });
        }

        // The trainee rows of a raised invoice are stored with the fixed shares.
        [Theory]
        [InlineData(1, 12, 108, 12, 8)]
        [InlineData(0, 6, 60, 0, 4)]
        public void RaisedInvoiceStoresItsTraineeRows(int courseType, int invoiceHours, double tsp, double retention, int t2Hours)
        {
            var batch = AddBatch(courseType);
            AddInvoice(batch, invoiceHours, Jan(4));
            var service = Resolve<IInvoiceService>();

            // Called for its effect. It stores the invoice's trainee rows that
            // GetIvoicesDetailByBatch reads next.
            service.GetInvoiceTraineeSum(batch.Id);

            var rows = service.GetIvoicesDetailByBatch(batch.Id);
            Assert.Equal(new[] { "T1", "T2" }, rows.Select(x => x.TraineeNo));
            Assert.Equal((decimal)tsp, rows[0].AmountPayableTsp);
            Assert.Equal(retention, rows[0].RetentionAmount, 2);
            Assert.Equal(Math.Round((decimal)tsp / (courseType > 0 ? 0.9M : 1) * 0.1002M, 2), rows[0].AmountPayablePc);
            // T2's in-grace class counts toward PresentCount, giving 2 beside the absent one.
            Assert.Equal(new[] { 3, 2 }, rows.Select(x => x.PresentCount));
            Assert.Equal(t2Hours, rows[1].AccruedCourseHours);
            Assert.Equal("1", rows[1].WithdrawnCause);
        }

        [Fact]
        public void DateInvoiceSumsPayNinetyPercentAndThePcShare()
        {
            var batch = AddBatch();

            // T1 has 3 classes × 40 × 0.9 = 108, and T2 has 2 × 40 × 0.9 = 72. T1's PC share is
            // 120 × 0.1002 = 12.024.
            var sums = Resolve<IInvoiceService>().GetInvoiceTraineeSum(new[] { batch.Id }, Jan(1), Jan(3), 0);

            Assert.Equal(new[] { 108M, 72M }, sums.Select(x => x.AmountPayable));
            Assert.Equal(12.024M, sums[0].AmountPayablePc);
            Assert.Equal(new[] { 3M, 2M }, sums.Select(x => x.CompletedDays));
            Assert.Equal(new DateTime?[] { null, Jan(2) }, sums.Select(x => x.WithDrawnDate));
        }

        /// <summary>
        /// A day of 0 means no bound. Without bounds T1 has 3 rows and T2 has 2, up to the
        /// withdrawal. From January 2 the counts are 2 and 1, and up to January 1 they are 1 and 1.
        /// January 3 alone gives T1 1 and T2 none, since it is after the withdrawal.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 3, 2)]
        [InlineData(2, 0, 2, 1)]
        [InlineData(0, 1, 1, 1)]
        [InlineData(3, 3, 1, 0)]
        public void DateDetailKeepsHeldDaysUpToTheWithdrawal(int fromDay, int toDay, int t1Rows, int t2Rows)
        {
            var batch = AddBatch();

            var rows = Resolve<IInvoiceService>().GetInvoiceDetail(new[] { batch.Id }, fromDay > 0 ? Jan(fromDay) : (DateTime?)null, toDay > 0 ? Jan(toDay) : (DateTime?)null);

            Assert.Equal(t1Rows, rows.Count(x => x.TraineeNo == "T1"));
            Assert.Equal(t2Rows, rows.Count(x => x.TraineeNo == "T2"));
        }

        /// <summary>
        /// Class k covers course hours 4k-3 to 4k, and only classes wholly inside the range count.
        /// So 1-8 gives classes 1 and 2, and 5-12 gives 2 and 3. The range 4-12 also gives 2 and 3,
        /// as class 1 starts at hour 1. The range 1-6 gives class 1 alone.
        /// </summary>
        [Theory]
        [InlineData(1, 8, 2)]
        [InlineData(5, 12, 2)]
        [InlineData(4, 12, 2)]
        [InlineData(1, 6, 1)]
        public void HourDetailTakesTheClassesWhollyInTheRange(int fromHours, int toHours, int classes)
        {
            var batch = AddBatch();

            var rows = Resolve<IInvoiceService>().GetInvoiceDetail(new[] { batch.Id }, fromHours, toHours);

            Assert.Equal(classes, rows.Count(x => x.TraineeNo == "T1"));
            // Each row is 3 contact hours plus 1 hands-on hour.
            Assert.All(rows, x => Assert.Equal(4M, x.ContactSessionHours + x.HandSessionHours));
        }

        [Fact]
        public void CfSumsCountTheHoursOfEachOutlineLine()
        {
            var batch = AddBatch(courseType: 0);

            // The first two outline lines make 1.5 + (2 + 0.5) = 4 hours, the accrued hours
            // expected for the range 1 to 4.
            var sums = Resolve<IInvoiceService>().GetCfInvoiceTraineeSum(new[] { batch.Id }, 1, 4);

            Assert.Equal(4M, sums[0].AccruedCourseHour);
            Assert.Equal(1M, sums[0].CompletedDays);
            Assert.Equal(2, sums[0].AccruedDays);
        }

        [Theory]
        [InlineData(1, "8,12", "U2:True U3:False")]
        [InlineData(0, "5", "U3:False")]
        [InlineData(0, "1;4", "U1:True U2:True")]
        public void MaturedSchedulesAreTheTopicsReachingARaiseHour(int courseType, string raiseHours, string expected)
        {
            var batch = AddBatch(courseType, held: 2, raiseHours: raiseHours);
            var service = Resolve<IInvoiceService>();

            var matured = courseType > 0 ? service.IsMaturedClassScheduleByBatch(batch.Id) : service.IsMaturedCfClassScheduleByBatch(batch.Id);

            Assert.Equal(expected, string.Join(" ", matured.Select(x => x.Key.CompetencyUnit + ":" + x.Value)));
        }

        // A withdrawn trainee loses half of what was paid and of the current period.
        [Fact]
        public void WithdrawnTraineeIsDeductedHalfOfWhatWasPaid()
        {
            var batch = AddBatch();
            // An earlier invoice of 4 hours in which T2 was paid 4 × 10 × 0.9 = 36.
            var earlier = AddInvoice(batch, 4, Jan(1));
            Add(new InvoiceStatusDetail { InvoiceStatusId = earlier.Id, TraineeNo = "T2", AccruedCourseHours = 4, AmountPayableTsp = 36 });
            var service = Resolve<IInvoiceService>();

            // Over hours 5 to 12, T2's second class is worth 36. Half of the 36 already paid plus
            // half of that 36 gives 18 + 18 = 36, one detail row each.
            var adjustment = service.GetInvoiceAdjustment(service.GetInvoiceTraineeSum(new[] { batch.Id }, 5M, 12M), Jan(3));

            Assert.Equal(36M, adjustment.TotalAdjustmentAmount);
            Assert.Equal(new[] { "T2", "T2" }, adjustment.InvoiceAdjustmentDetails.Select(x => x.TraineeNo));
        }

        [Fact]
        public void AdjustedTraineeIsMarkedAndNotDeductedAgain()
        {
            var batch = AddBatch();
            // An existing adjustment for T2 under invoice 2 marks that trainee as already
            // adjusted.
            Add(new InvoiceAdjustment { InvoiceAdjustmentDetails = new List<InvoiceAdjustmentDetail> { new InvoiceAdjustmentDetail { TraineeNo = "T2", InvoiceNo = 2 } } });
            var service = Resolve<IInvoiceService>();

            var rows = service.GetInvoiceDetail(new[] { batch.Id }, null, null);
            var sums = service.GetInvoiceTraineeSum(new[] { batch.Id }, 1M, 12M);

            // The max per trainee gives 0 for T1, which has no adjustment, and 2 for T2. The
            // comparison assumes T1's rows come first.
            Assert.Equal(new[] { 0, 2 }, rows.GroupBy(x => x.TraineeNo).Select(g => g.Max(x => x.AdjustedInvoiceNo)));
            Assert.Equal(0M, service.GetInvoiceAdjustment(sums, Jan(3)).TotalAdjustmentAmount);

            // A new withdrawal is deducted when every earlier invoice row is of an adjusted trainee.
            Add(new InvoiceStatusDetail { InvoiceStatusId = AddInvoice(batch, 4, Jan(1)).Id, TraineeNo = "T2", AccruedCourseHours = 4, AmountPayableTsp = 36 });
            // T3 is not in the fixture and has no paid rows. The expected 18 is half of its
            // current 4 × 10 × 0.9 = 36.
            sums.Add(new InvoiceTraineeSum { BatchId = batch.Id, TraineeNo = "T3", WithDrawnCause = 1, WithDrawnDate = Jan(2), LastAttendanceDate = Jan(2), AccruedCourseHour = 4, HourlyRate = 10 });
            Assert.Equal(18M, service.GetInvoiceAdjustment(sums, Jan(3)).TotalAdjustmentAmount);
        }

        // Invoices of a round and course type over a period, and PC summaries numbered per round.
        [Fact]
        public void PcSummariesNumberTheRoundsInvoices()
        {
            // Only this invoice matches round 33, course type 1 and January. B2 is raised in
            // February, B3 is course type 0, and B4 is in round 32.
            var invoice = AddInvoice(AddBatch(roundId: 33, batchNo: "B1"), 12, Jan(5));
            AddInvoice(AddBatch(roundId: 33, batchNo: "B2"), 12, new DateTime(2024, 2, 5));
            AddInvoice(AddBatch(courseType: 0, roundId: 33, batchNo: "B3"), 6, Jan(6));
            AddInvoice(AddBatch(roundId: 32, batchNo: "B4"), 12, Jan(7));
            var service = Resolve<IInvoiceService>();

            var invoices = service.GetInvoicesByRound(33, 1, Jan(1), Jan(31));
            service.InsertPcInvoiceSummary(new PcInvoiceSummary { RoundId = 33, CourseTypeId = 1 });
            service.InsertPcInvoiceSummary(new PcInvoiceSummary { RoundId = 33, CourseTypeId = 1 });

            Assert.Equal(new[] { invoice.Id }, invoices.Select(x => x.Id));
            // Two inserts for the same round receive consecutive numbers in the round's series.
            Assert.Equal(new[] { "STC/R33/26", "STC/R33/27" }, service.GetAllPcInvoiceSummary().OrderBy(x => x.Id).Select(x => x.InvoiceNo));
        }

        // Each batch of a round with whether its invoice raising is blocked.
        [Fact]
        public void RoundRestrictionsMapEachBatchToItsState()
        {
            // B1 is blocked by Restriction and B2 only by the retention flag. B3 has no
            // restriction row, and B4 is in another round.
            var b1 = AddBatch(roundId: 5, batchNo: "B1");
            var b2 = AddBatch(roundId: 5, batchNo: "B2");
            var b3 = AddBatch(roundId: 5, batchNo: "B3");
            AddBatch(roundId: 6, batchNo: "B4");
            Add(new InvoiceRaiseRestriction { BatchId = b1.Id, Restriction = true });
            Add(new InvoiceRaiseRestriction { BatchId = b2.Id, RetaintmentRestriction = true });
            var service = Resolve<IInvoiceRaiseRestrictionService>();

            var restrictions = service.GetAll(5);
            var open = restrictions.Keys.Single(x => x.BatchId == b3.Id);
            // The key is changed in place and saved through RestrictInvoiceRaise. The dictionary's
            // bool values were read earlier, so B3's value stays false.
            open.Restriction = true;
            service.RestrictInvoiceRaise(open);

            // Only Restriction counts, so B2's retention flag alone still maps to false.
            Assert.Equal(new[] { true, false, false }, restrictions.Values);
            Assert.True(service.GetByBatch(b3.Id));
        }
    }
}
