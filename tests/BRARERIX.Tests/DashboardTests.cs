/*
 * Checks the dashboard reports and the application analysis against two rounds built by
 * MakeRounds. Each round has one course and one batch, both batches under a single provider. Each
 * test calls MakeRounds first, adds only the rows its report reads, resolves the service and
 * compares the rows it gets. Most tests then ask for a round range or period that holds no data
 * and expect an empty result. Every expected figure is worked from the rows added, so changing the
 * data means working the sums again.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Service.AnalysisReporting;
using BRARERIX.Service.OnlineApplication;
using Xunit;

namespace BRARERIX.Tests
{
    /// <summary>
    /// The reports the stored procedures compute, on two rounds of made data.
    /// </summary>
    public class DashboardTests : TestDatabase
    {
        /// <summary>
        /// Set by MakeRounds: round 1 holds the Web course (type 1) and round 2 the CF course (type
        /// 2).
        /// </summary>
        private Round _round1, _round2;
        /// <summary>
        /// B1 belongs to round 1 and B2 to round 2, and both share one provider.
        /// </summary>
        private Batch _batch1, _batch2;

        private void MakeRounds()
        {
            var template = Add(new TraineeCvTemplate { TempateName = "cv" });
            var tsp = Add(new TrainingServiceProvider { ShortName = "TSP1", Name = "Centre 1" });
            _round1 = Add(new Round { RoundNo = "1" });
            _round2 = Add(new Round { RoundNo = "2" });
            var web = Add(new Course { CourseName = "Web", CourseTitle = "Web", CourseType = 1 });
            var cf = Add(new Course { CourseName = "CF", CourseTitle = "CF", CourseType = 2 });
            var rc1 = Add(new RoundCourse { RoundId = _round1.Id, CourseId = web.Id, TraineeCvTemplateId = template.Id });
            var rc2 = Add(new RoundCourse { RoundId = _round2.Id, CourseId = cf.Id, TraineeCvTemplateId = template.Id });
            _batch1 = Add(new Batch { BatchNo = "B1", RoundCourseId = rc1.Id, TrainingServiceProviderId = tsp.Id, BatchStartDate = new DateTime(2026, 1, 5) });
            // Only B2 is given an end date, and the faculty test expects B1 alone in its
            // running-batch report.
            _batch2 = Add(new Batch { BatchNo = "B2", RoundCourseId = rc2.Id, TrainingServiceProviderId = tsp.Id, BatchStartDate = new DateTime(2026, 2, 5), BatchEndDate = new DateTime(2026, 6, 1) });
        }

        [Fact]
        public void WithdrawnTraineesAreCountedPerCourseByExaminationOrAbsence()
        {
            MakeRounds();
            var courseExamination = Add(new CourseExamination { RoundCourseId = _batch1.RoundCourseId, ExamNo = "1" });
            var exam = Add(new BatchExamination { CourseExaminationId = courseExamination.Id, BatchId = _batch1.Id, ExamDate = DateTime.Today, EvidanceExamDate = DateTime.Today });
            // Three trainees go into B1 and one into B2, so the Web row expects 3 assigned and the
            // CF row 1.
            var failed = Enrolments.Enrol(_batch1, "1001");
            var absent = Enrolments.Enrol(_batch1, "1002");
            Enrolments.Enrol(_batch1, "1003");
            Enrolments.Enrol(_batch2, "2001");
            // The failed trainee has a status-2 result in B1's exam and a cause-3 withdrawal, and
            // the absent one has a cause-1 withdrawal. The expected counts place these under
            // examination and absence, one each.
            Add(new ExaminationMarksEntry { BatchExaminationId = exam.Id, TraineeBatchId = failed.Id, ResultStatus = 2 });
            Add(new TraineeWithdrawl { TraineeBatchId = failed.Id, WithDrawlCause = 3, WithDrawlDate = DateTime.Today, Note = "exam" });
            Add(new TraineeWithdrawl { TraineeBatchId = absent.Id, WithDrawlCause = 1, WithDrawlDate = DateTime.Today, Note = "absent" });

            var rows = Resolve<IDashboardReportingService>().TraineeWidrawnforPaichart(_round1.Id, _round2.Id);

            var web = rows.Single(r => r.CourseTitle == "Web");
            Assert.Equal(new[] { 3, 1, 1 }, new[] { web.Assigned, web.ExaminationWithdrawn, web.AbsentWithdrawn });
            Assert.Equal(new[] { 1, 0, 0 }, rows.Where(r => r.CourseTitle == "CF").Select(r => new[] { r.Assigned, r.ExaminationWithdrawn, r.AbsentWithdrawn }).Single());
            // No round above round 2's id has data, so this range yields no rows.
            Assert.Empty(Resolve<IDashboardReportingService>().TraineeWidrawnforPaichart(_round2.Id + 1, _round2.Id + 5));
        }

        [Fact]
        public void FacultyOfRunningBatchesCountPlannedHeldAndCompletedClasses()
        {
            MakeRounds();
            var module = Add(new Module { ModuleNo = "M1", ModuleName = "HTML" });
            var faculty = Add(new Trainee { TraineeNo = "9001", Name = "Faculty One" });
            // The faculty is linked to the module in both batches, yet a single row is expected,
            // for B1.
            Add(new BatchFaculty { BatchId = _batch1.Id, ModuleId = module.Id, FacultyId = faculty.Id });
            Add(new BatchFaculty { BatchId = _batch2.Id, ModuleId = module.Id, FacultyId = faculty.Id });
            // Three classes are planned, on days 1 to 3. Classes are held only on days 1 and 2,
            // and only day 1's topic is completed, which gives totals 3, 2 and 1.
            for (var day = 1; day <= 3; day++)
            {
                var planned = Add(new CourseSchedule { RoundCourseId = _batch1.RoundCourseId, ModuleId = module.Id, ScheduleDate = new DateTime(2026, 1, day) });
                if (day < 3)
                    Add(new ClassSchedule { BatchId = _batch1.Id, CourseScheduleId = planned.Id, ActualDate = planned.ScheduleDate, TopicCompleted = day == 1 });
            }

            var row = Resolve<IDashboardReportingService>().FacultyInRunningBatch().Single();

            Assert.Equal("B1", row.BatchName);
            Assert.Equal("Faculty One", row.FacultyName);
            Assert.Equal(new[] { 3, 2, 1 }, new[] { row.TotalClass, row.ClassCount, row.CompletedClass });
        }

        [Fact]
        public void FinancialStatementSumsInvoicesPerRoundAndMonthWithinThePeriod()
        {
            MakeRounds();
            // B1's two March invoices add up as 900+100 and 450+50, so full is 1500, provider 1350
            // and PC 150. The 50 adjustment leaves 1450 payable.
            Add(new InvoiceStatus { BatchId = _batch1.Id, RaisedDate = new DateTime(2026, 3, 10), RaisedAmount = 900, PcRaisedAmount = 100, AdjustedAmount = 50 });
            Add(new InvoiceStatus { BatchId = _batch1.Id, RaisedDate = new DateTime(2026, 3, 20), RaisedAmount = 450, PcRaisedAmount = 50 });
            // B2's May invoice gives 90+10 = 100. Its July invoice falls outside months 3 to 6, so
            // two rows remain.
            Add(new InvoiceStatus { BatchId = _batch2.Id, RaisedDate = new DateTime(2026, 5, 2), RaisedAmount = 90, PcRaisedAmount = 10 });
            Add(new InvoiceStatus { BatchId = _batch2.Id, RaisedDate = new DateTime(2026, 7, 2), RaisedAmount = 1, PcRaisedAmount = 1 });

            var rows = Resolve<IDashboardReportingService>().RoundMonthFinancialStatment(2026, 2026, 3, 6);

            Assert.Equal(2, rows.Count);
            var march = rows.Single(r => r.InvoiceMonth == 3);
            Assert.Equal(_round1.Id, march.RoundId);
            Assert.Equal(new[] { 1500m, 1350m, 150m, 50m, 1450m }, new[] { march.AmountPayableFull, march.AmountPayableTsp, march.AmountPayablePc, march.TotalAdjustmentAmount, march.TotalPayable });
            Assert.Equal(100m, rows.Single(r => r.InvoiceMonth == 5).TotalPayable);
            // No invoice is raised in 2025, so that period returns nothing.
            Assert.Empty(Resolve<IDashboardReportingService>().RoundMonthFinancialStatment(2025, 2025, 1, 12));
        }

        [Fact]
        public void TraineesAssignedAreCountedPerRoundAndCourseType()
        {
            MakeRounds();
            Enrolments.Enrol(_batch1, "1001");
            Enrolments.Enrol(_batch1, "1002");
            Enrolments.Enrol(_batch2, "2001");

            var rows = Resolve<IDashboardReportingService>().TraineeAssignByRound(_round1.Id, _round2.Id);

            // Each row is written as round ordinal, course type and trainee count. Subtracting
            // round 1's id keeps the expectation independent of the ids the database hands out.
            Assert.Equal(new[] { "1:1:2", "2:2:1" }, rows.Select(r => r.RoundId - _round1.Id + 1 + ":" + r.Type + ":" + r.TraineeCount));
            // Narrowing the range to round 2 alone leaves only its row.
            Assert.Single(Resolve<IDashboardReportingService>().TraineeAssignByRound(_round2.Id, _round2.Id));
        }

        [Fact]
        public void ApplicationsAreCountedPerRoundAndApplicantProfile()
        {
            MakeRounds();
            var dhaka = Add(new District());
            var home = Add(new Address { DistrictId = dhaka.Id, CreatedOnUtc = DateTime.UtcNow });
            // Each candidate was born 25 years and one day ago, has just turned 25, and is
            // expected with age 25.
            var born = DateTime.Today.AddYears(-25).AddDays(-1);
            // Three round-1 candidates share one address for both present and permanent district.
            // The third has gender 2, so the rows split 2 and 1 by gender.
            for (var i = 0; i < 3; i++)
                Add(new CandidateInformation { RoundId = _round1.Id, CandidateName = "A" + i, PresentAddressId = home.Id, ParmanentAddressId = home.Id, DateOfBirth = born, CourserId = 1, GenderId = i == 2 ? 2 : 1 });
            // This candidate's round lies outside both ranges queried, so it adds to no row.
            Add(new CandidateInformation { RoundId = _round2.Id + 10, CandidateName = "Other", PresentAddressId = home.Id, ParmanentAddressId = home.Id, DateOfBirth = born, CourserId = 1 });

            var rows = Resolve<IOnLineApplicationService>().GetGeneralAnalysis(_round1.Id, _round2.Id);

            Assert.Equal(new[] { 2, 1 }, rows.OrderBy(r => r.GenderId).Select(r => r.TotalApplication));
            Assert.All(rows, r => Assert.Equal(new object[] { _round1.Id, 25, dhaka.Id, dhaka.Id }, new object[] { r.RoundId, r.Age, r.PresentDistrictId, r.PermanentDistrictId }));
            Assert.Empty(Resolve<IOnLineApplicationService>().GetGeneralAnalysis(_round2.Id + 20, _round2.Id + 30));
        }
    }
}
