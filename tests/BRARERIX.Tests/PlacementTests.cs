/*
 * Exercises the placement service against a test database. TwoRounds stores the rounds, courses,
 * batches and organizations, and Enrolments adds trainees to those batches. The Place and Withdraw
 * helpers then record placements and withdrawals, and each test resolves IPlacementService and
 * compares trainee numbers or counts with what it returns. The cases cover the status filters, the
 * yet-to-place list, the per-round summary and the organization search. The fields hold what
 * TwoRounds stores, so TwoRounds must run before a test reads them.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Enumeration;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.Placement;
using Xunit;

namespace BRARERIX.Tests
{
    public class PlacementTests : TestDatabase
    {
        /// <summary>
        /// Filled by TwoRounds: R1 holds B1 and B2 on course C1, R2 holds B3 on C2, and both
        /// organizations share one organization type.
        /// </summary>
        private Round _r1, _r2;
        private Batch _b1, _b2, _b3;
        private Course _c1, _c2;
        private OrganizationPlacement _o1, _o2;

        private void TwoRounds()
        {
            _r1 = Enrolments.Round("R1");
            _r2 = Enrolments.Round("R2");
            _c1 = Enrolments.Course("C1");
            _c2 = Enrolments.Course("C2");
            _b1 = Enrolments.Batch(_r1, _c1, "B1");
            _b2 = Enrolments.Batch(_r1, _c1, "B2");
            _b3 = Enrolments.Batch(_r2, _c2, "B3");
            var type = Add(new OrganizationPlacementType { Name = "Software" });
            _o1 = Add(new OrganizationPlacement { CompanyName = "O1", CompanyTypeId = type.Id });
            _o2 = Add(new OrganizationPlacement { CompanyName = "O2", CompanyTypeId = type.Id });
        }

        /// <summary>
        /// PlacementDate keeps only the day while CreateDate keeps the full time, so "2024-01-10
        /// 15:00" stores a placement date of 2024-01-10 00:00 and a create date of 15:00 that day.
        /// A null organization leaves OrgainzationId null instead of an id.
        /// </summary>
        private static TraineePlacement Place(TraineeBatch tb, bool placed, string date, float salary = 0, int source = 0, OrganizationPlacement org = null, int jobType = 0, bool letter = false, bool deleted = false)
        {
            var day = DateTime.Parse(date);
            return Add(new TraineePlacement { TraineeBatchId = tb.Id, Placed = placed, PlacementDate = day.Date, CreateDate = day, Salary = salary, JobSource = source,
                OrgainzationId = org == null ? (int?)null : org.Id, JobTypeId = jobType, AppLetterRec = letter, Deleted = deleted });
        }

        /// <summary>
        /// The cause is stored as its int value. A deleted withdrawal lets the tests show that the
        /// service disregards it.
        /// </summary>
        private static void Withdraw(TraineeBatch tb, WithDrawnCauseEnum cause, bool deleted = false)
        {
            Add(new TraineeWithdrawl { TraineeBatchId = tb.Id, WithDrawlCause = (int)cause, Deleted = deleted });
        }

        [Theory]
        [InlineData("none", "T1,T2,T3,T4")]
        [InlineData("round", "T1,T2,T3")]
        [InlineData("batch", "T1,T2")]
        [InlineData("batch wins over round", "T1,T2")]
        [InlineData("placed", "T1,T3,T4")]
        [InlineData("not placed", "T2")]
        [InlineData("placement dates, to-day whole", "T2,T4")]
        [InlineData("created to a day, its afternoon in", "T1")]
        [InlineData("salary bounds inclusive", "T3,T4")]
        [InlineData("source, organization, job type", "T3")]
        public void PlacementStatusAppliesEachFilterThatIsSet(string filter, string expected)
        {
            TwoRounds();
            var t1 = Enrolments.Enrol(_b1, "T1");
            // T1 has two placements, but the second is deleted, so T1 appears once in the
            // unfiltered list and its 90000 salary never meets the salary filter.
            Place(t1, true, "2024-01-10 15:00", 20000, 1, _o1, 1, deleted: false);
            Place(t1, true, "2024-01-12", 90000, deleted: true);
            Place(Enrolments.Enrol(_b1, "T2"), false, "2024-02-01", 0, 2);
            Place(Enrolments.Enrol(_b2, "T3"), true, "2024-03-05", 30000, 1, _o2, 2);
            Place(Enrolments.Enrol(_b3, "T4"), true, "2024-01-20 18:00", 25000, 1, _o1, 2);
            var service = Resolve<IPlacementService>();

            // The batch-and-round case passes R2 with B1, which share no trainee, yet expects
            // T1,T2, so the batch id decides and the round id is not combined with it. The
            // placement range 11 Jan to 1 Feb keeps T2 on its last day and T4 on 20 Jan. The
            // created range ending 10 Jan keeps T1, created at 15:00 that day, so the to-date
            // covers the whole day.
            var result = filter == "round" ? service.PlacementStatus(_r1.Id, 0, null, null, null, null, null)
                : filter == "batch" ? service.PlacementStatus(0, _b1.Id, null, null, null, null, null)
                : filter == "batch wins over round" ? service.PlacementStatus(_r2.Id, _b1.Id, null, null, null, null, null)
                : filter == "placed" ? service.PlacementStatus(0, 0, true, null, null, null, null)
                : filter == "not placed" ? service.PlacementStatus(0, 0, false, null, null, null, null)
                : filter == "placement dates, to-day whole" ? service.PlacementStatus(0, 0, null, new DateTime(2024, 1, 11), new DateTime(2024, 2, 1), null, null)
                : filter == "created to a day, its afternoon in" ? service.PlacementStatus(0, 0, null, null, null, new DateTime(2024, 1, 1), new DateTime(2024, 1, 10))
                : filter == "salary bounds inclusive" ? service.PlacementStatus(0, 0, null, null, null, null, null, salaryFrom: 25000, salaryTo: 30000)
                : filter == "source, organization, job type" ? service.PlacementStatus(0, 0, null, null, null, null, null, jobSource: 1, organizationId: _o2.Id, jobType: 2)
                : service.PlacementStatus(0, 0, null, null, null, null, null);

            // The join keeps the order the service returns, so each expected list also fixes that
            // order. Salary 25000 to 30000 keeps T4 at exactly 25000 and T3 at 30000. Source 1
            // with O2 and job type 2 keeps only T3, because T4 is with O1.
            Assert.Equal(expected, string.Join(",", result.Select(x => x.TraineeBatch.Trainee.TraineeNo)));
        }

        [Fact]
        public void YetToPlacementLeavesOutThePlacedAndTheWithdrawnButNotTheTraced()
        {
            TwoRounds();
            Place(Enrolments.Enrol(_b1, "T1"), true, "2024-01-10");
            Place(Enrolments.Enrol(_b1, "T2"), false, "2024-01-10");
            Withdraw(Enrolments.Enrol(_b1, "T3"), WithDrawnCauseEnum.Health);
            var t4 = Enrolments.Enrol(_b2, "T4");
            Withdraw(t4, WithDrawnCauseEnum.Trace);
            Add(new TraineeCommunicated { TraineeId = t4.TraineeId, TraineeTraceCategory = new TraineeTraceCategory { Name = "Phone" }, Note = "Call" });
            Enrolments.Enrol(_b3, "T5");
            Withdraw(Enrolments.Enrol(_b2, "T6"), WithDrawnCauseEnum.Expelled, deleted: true);
            Enrolments.Enrol(_b1, "T7", deleted: true);
            var service = Resolve<IPlacementService>();

            // For course C1, T1 is placed, T3 is withdrawn for Health and T7's enrolment is
            // deleted, so they drop out. T2 has only an unplaced record, T4's withdrawal is for
            // Trace and T6's withdrawal is deleted, so all three stay. Without a course, T5 from
            // C2 joins them.
            Assert.Equal(new[] { "T2", "T4", "T6" }, service.YetToPlacement(_c1.Id).Select(x => x.TraineeNo).ToList());
            Assert.Equal(new[] { "T2", "T4", "T5", "T6" }, service.YetToPlacement().Select(x => x.TraineeNo).ToList());
            // The communication record is found by its note, and its Trainee navigation leads back
            // to T4's only enrolment.
            Assert.Equal(t4.Id, service.TraineeCommunicatedSearch(x => x.Note == "Call").Single().Trainee.TraineeBatches.Single().Id);
        }

        [Fact]
        public void PlacementSummaryCountsEachRoundsTrainees()
        {
            TwoRounds();
            // T1 is enrolled in B1 as a non-current enrolment and again in B2, where its placement
            // with an appointment letter is stored.
            var t1 = Enrolments.Enrol(_b1, "T1", current: false);
            Place(Enrolments.Enrol(_b2, t1.Trainee), true, "2024-01-10", letter: true);
            Place(Enrolments.Enrol(_b1, "T2"), false, "2024-01-10");
            Withdraw(Enrolments.Enrol(_b2, "T3"), WithDrawnCauseEnum.Health);
            Withdraw(Enrolments.Enrol(_b2, "T4"), WithDrawnCauseEnum.Health, deleted: true);
            Place(Enrolments.Enrol(_b3, "T5"), true, "2024-01-10", deleted: true);
            Enrolments.Enrol(_b3, "T6", deleted: true);

            var summary = Resolve<IPlacementService>().PlacementSummary()
                .Select(x => string.Join(",", x.RoundId, x.BatchCount, x.AssignedTraineeCount, x.WithdrawnTraineeCount, x.CompletedTraineeCount,
                    x.PlacedTraineeCount, x.NotPlacedTraineeCount, x.AppointmentLatterCount));

            // For R1, B1 and B2 give 2 batches, and T1 to T4 give 4 trainees, with T1 counted once
            // despite two enrolments. Only T3's withdrawal counts, so withdrawn is 1 and completed
            // is 4 - 1 = 3. T1 is placed with the letter and T2 is not placed. For R2 only T5
            // counts, since T6's enrolment is deleted, and T5's deleted placement leaves placed
            // and not placed at 0.
            Assert.Equal(new[] { _r1.Id + ",2,4,1,3,1,1,1", _r2.Id + ",1,1,0,1,0,0,0" }, summary.ToList());
        }
        [Fact]
        public void AnOrganizationsActivityIsItsTraineePlacements()
        {
            TwoRounds();
            Place(Enrolments.Enrol(_b1, "T1"), true, "2024-03-01", org: _o2);
            Place(Enrolments.Enrol(_b1, "T2"), true, "2024-01-01", org: _o1);
            var service = Resolve<IPlacementService>();

            // As the fifth argument the date returns only O2, whose placement on 1 March is after
            // it. As the fourth it returns only O1, whose only placement on 1 January is before
            // it.
            var active = service.SearchOrganizationPlacement(1, 10, null, null, new DateTime(2024, 2, 1));
            var inactive = service.SearchOrganizationPlacement(1, 10, null, new DateTime(2024, 2, 1), null);

            Assert.Equal(new[] { "O2" }, active.Select(x => x.CompanyName));
            Assert.Equal(new[] { "O1" }, inactive.Select(x => x.CompanyName));
        }
    }
}
