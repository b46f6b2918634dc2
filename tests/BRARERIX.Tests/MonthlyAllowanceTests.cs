/*
 * Tests how the monthly maintenance allowance service splits trainees into eligible and not
 * eligible for a date range. Each batch gets two classes, on January 10 and February 10, and each
 * trainee one attendance status per class; withdrawals are added as separate rows. The service is
 * then asked about January or February 2024 with an amount of 3000, optionally narrowed by round
 * id, batch id or trainee number, where 0 or null applies no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.Transaction;
using Xunit;

namespace BRARERIX.Tests
{
    public class MonthlyAllowanceTests : TestDatabase
    {
        /// <summary>
        /// A batch of the round with classes held on January 10 and February 10; each trainee
        /// gets one attendance status per class.
        /// </summary>
        private static Batch AddBatch(int roundId, string batchNo)
        {
            // Each batch gets its own round course with a new Course, attached to the given round
            // id.
            var batch = Add(new Batch { BatchNo = batchNo, RoundCourse = new RoundCourse { RoundId = roundId, Course = new Course() } });
            Add(new ClassSchedule { BatchId = batch.Id, ActualDate = new DateTime(2024, 1, 10) });
            Add(new ClassSchedule { BatchId = batch.Id, ActualDate = new DateTime(2024, 2, 10) });
            return batch;
        }

        private static TraineeBatch AddTrainee(Batch batch, string traineeNo, int january, int february)
        {
            var traineeBatch = Add(new TraineeBatch
            {
                BatchId = batch.Id, CurrentBatch = true,
                Trainee = new Trainee { TraineeNo = traineeNo, Name = traineeNo, TraineeBankAccount = new TraineeBankAccount { AccountNo = "A-" + traineeNo, BankBranch = new BankBranch { Name = "Main" } } },
            });
            List<long> classIds;
            // The class ids are read back ordered by date, so index 0 is the January class and
            // index 1 the February class.
            using (var context = NewContext())
                classIds = context.Set<ClassSchedule>().Where(x => x.BatchId == batch.Id).OrderBy(x => x.ActualDate).Select(x => x.Id).ToList();
            Add(new DailyAttendance { TraineeBatchId = traineeBatch.Id, ClassScheduleId = classIds[0], AttendanceStatus = january });
            Add(new DailyAttendance { TraineeBatchId = traineeBatch.Id, ClassScheduleId = classIds[1], AttendanceStatus = february });
            return traineeBatch;
        }

        // Trainees present in the month and not withdrawn before it get a line of the amount.
        [Fact]
        public void EligibleTraineesAttendedInTheRangeAndWereNotWithdrawnBefore()
        {
            var batch = AddBatch(1, "B1");
            AddTrainee(batch, "T1", 0, 1);
            AddTrainee(batch, "T2", 1, 0);
            // In January only T1 and T4 have status 0; T4 also withdraws on January 20, inside the
            // range, while T3 withdrew on December 20, before it.
            var t3 = AddTrainee(batch, "T3", 5, 0);
            var t4 = AddTrainee(batch, "T4", 0, 0);
            Add(new TraineeWithdrawl { TraineeBatchId = t3.Id, WithDrawlCause = 2, WithDrawlDate = new DateTime(2023, 12, 20) });
            Add(new TraineeWithdrawl { TraineeBatchId = t4.Id, WithDrawlCause = 1, WithDrawlDate = new DateTime(2024, 1, 20) });
            var service = Resolve<IMonthlyMaintenanceAllowanceService>();

            var eligible = service.GetEligibleTrainees(0, 0, null, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), 3000);
            var notEligible = service.GetNotEligibleTrainees(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));

            // T4 stays eligible despite its withdrawal and carries its cause as the string "1",
            // while T1 has no withdrawal and so a null cause.
            Assert.Equal(new[] { "T1", "T4" }, eligible.Select(x => x.TraineeNo));
            Assert.All(eligible, x => Assert.Equal(3000M, x.Amount));
            Assert.Equal(new[] { "A-T1", "Main" }, new[] { eligible[0].AccountNo, eligible[0].BranchName });
            Assert.Equal(new[] { null, "1" }, eligible.Select(x => x.WithDrawnCause));
            // T2 and T3, each with a nonzero January status, come back in the not-eligible list.
            Assert.Equal(new[] { "T2", "T3" }, notEligible.Select(x => x.Trainee.TraineeNo));
        }

        [Theory]
        [InlineData(0, 0, null, "T1 T2")]
        [InlineData(2, 0, null, "T2")]
        [InlineData(2, 1, null, "T1")]
        [InlineData(0, 0, "T2", "T2")]
        public void EligibleTraineesAreFilteredByRoundBatchAndTraineeNo(int roundId, int batchIndex, string traineeNo, string expected)
        {
            var batches = new[] { AddBatch(1, "B1"), AddBatch(2, "B2") };
            AddTrainee(batches[0], "T1", 0, 0);
            AddTrainee(batches[1], "T2", 0, 0);

            // A batch index of 0 passes batch id 0, and 1 or 2 pass the first or second batch's
            // id. With round 2 and the first batch, the expected result is T1 of B1, so the batch
            // id decides even though B1 belongs to round 1.
            var eligible = Resolve<IMonthlyMaintenanceAllowanceService>().GetEligibleTrainees(roundId, batchIndex > 0 ? batches[batchIndex - 1].Id : 0, traineeNo, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), 3000);

            Assert.Equal(expected, string.Join(" ", eligible.Select(x => x.TraineeNo)));
        }
    }
}
