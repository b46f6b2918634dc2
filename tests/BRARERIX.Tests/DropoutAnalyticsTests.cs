/*
 * Checks that the dropout analytics return JSON with the assigned and withdrawn trainee counts of
 * each requested round, on data built with the Enrolments helpers.
 */
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.Analytics;
using Xunit;

namespace BRARERIX.Tests
{
    public class DropoutAnalyticsTests : TestDatabase
    {
        [Fact]
        public void TraineeDropoutCountsEachRoundsAssignedAndWithdrawnTrainees()
        {
            var r1 = Enrolments.Round("R1");
            var r2 = Enrolments.Round("R2");
            var course = Enrolments.Course("C1");
            var b1 = Enrolments.Batch(r1, course, "B1");
            var b2 = Enrolments.Batch(r1, course, "B2");
            Enrolments.Enrol(b1, "T1");
            // T2 is enrolled in B1 as not current, then enrolled in B2, where it withdraws. R1
            // counts three assigned trainees, T1, T2 and T3, and leaves out the deleted T4
            // enrolment.
            var t2 = Enrolments.Enrol(b1, "T2", current: false);
            Add(new TraineeWithdrawl { TraineeBatchId = Enrolments.Enrol(b2, t2.Trainee).Id, WithDrawlCause = 1 });
            // Neither a deleted withdrawal nor a withdrawal on a deleted enrolment counts, so R1
            // shows one dropout.
            Add(new TraineeWithdrawl { TraineeBatchId = Enrolments.Enrol(b2, "T3").Id, WithDrawlCause = 1, Deleted = true });
            Add(new TraineeWithdrawl { TraineeBatchId = Enrolments.Enrol(b2, "T4", deleted: true).Id, WithDrawlCause = 1 });
            Add(new TraineeWithdrawl { TraineeBatchId = Enrolments.Enrol(Enrolments.Batch(r2, course, "B3"), "T5").Id, WithDrawlCause = 1 });

            // Round 999 has no data and yields no entry. The expected JSON lists R2 before R1, the
            // order in which the ids are passed.
            var json = Resolve<IDropoutAnalyticsService>().TraineeDropout(new[] { r2.Id, r1.Id, 999 });

            Assert.Equal("[{\"RoundId\":" + r2.Id + ",\"RoundNo\":\"R2\",\"Assigned\":1,\"Dropout\":1},"
                + "{\"RoundId\":" + r1.Id + ",\"RoundNo\":\"R1\",\"Assigned\":3,\"Dropout\":1}]", json);
        }
    }
}
