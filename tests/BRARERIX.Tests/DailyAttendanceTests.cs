/*
 * Checks IDailyAttendanceService, and at the end IAbsentSetupService, against rows stored by each
 * test. It covers raw punches and their views as in and out times per trainee and day, the status
 * AttendanceProcess stores from the class's shift, and absence counts. It also covers the calls
 * for incomplete rows, absence lists and the attendance summary. NewBatch gives each batch a new
 * round course, course and provider with reader R1. Shift, Class, Raw and Punch add the shift
 * setup, the class and the punches, and SeededMethod changes a calculation method the database
 * already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Service.Transaction.Attendance;
using Xunit;

namespace BRARERIX.Tests
{
    public class DailyAttendanceTests : TestDatabase
    {
        // A past day: every status rule runs as after the shift's end, whatever the hour now.
        private static readonly DateTime Day = new DateTime(2020, 3, 2);

        [Fact]
        public void RawPunchesAreStoredAndShownAsInAndOutPerTraineeAndDay()
        {
            var batch = NewBatch();
            var a = Enrolments.Enrol(batch, "1001");
            var b = Enrolments.Enrol(batch, "1002");
            var service = Resolve<IDailyAttendanceService>();

            // The list call gets a's two punches out of time order; 8.9 and 13.1 hours are 08:54
            // and 13:06.
            service.AddRawAttendaces(new List<RawAttendance> { Raw(a, Day.AddHours(13.1)), Raw(a, Day.AddHours(8.9)), Raw(b, Day.AddDays(1).AddHours(9.5)) });
            service.AddRawAttendace(Raw(b, Day.AddDays(1).AddHours(14)));

            Assert.Equal(4, service.GetRawAttendaces().Count());
            // Two trainees on the two days Day and Day + 1 give four rows, days without punches
            // included.
            var rows = service.ViewRawAttendance(new HashSet<int> { a.TraineeId, b.TraineeId }, Day, Day.AddDays(2));
            Assert.Equal(4, rows.Count);
            var aDay1 = rows.Single(x => x.TraineeBatch.TraineeId == a.TraineeId && x.ClassDate == Day);
            // The earliest punch is the entry and the latest the out time, whatever order they
            // were stored in.
            Assert.Equal(new DateTime?[] { Day.AddHours(8.9), Day.AddHours(13.1) }, new[] { aDay1.AttendenceEntryTime, aDay1.AttendaceOutTime });
            Assert.Equal(0, aDay1.AttendanceStatus);
            var bDay1 = rows.Single(x => x.TraineeBatch.TraineeId == b.TraineeId && x.ClassDate == Day);
            // b punched only on the next day, so on Day it shows status 1 with no entry time.
            Assert.Equal(1, bDay1.AttendanceStatus);
            Assert.Null(bDay1.AttendenceEntryTime);

            // The single-day overload takes a time on Day + 1: a has no punch then (1), b has two
            // (0).
            var oneDay = service.ViewRawAttendance(new HashSet<int> { a.TraineeId, b.TraineeId }, Day.AddDays(1).AddHours(10));
            Assert.Equal(new[] { 1, 0 }, oneDay.OrderBy(x => x.TraineeBatch.TraineeId).Select(x => x.AttendanceStatus));
        }

        [Fact]
        public void AttendanceProcessStoresTheStatusOfEachTraineeByTheClassShift()
        {
            var batch = NewBatch();
            var trainees = new[] { Enrolments.Enrol(batch, "1001"), Enrolments.Enrol(batch, "1002"), Enrolments.Enrol(batch, "1003") };
            // Shift 09:00 to 13:00 with ten minutes' grace and the "Required Both" method.
            var cls = Class(batch, Day, Shift(batch, "Required Both"));
            Punch(trainees[0], "08:58", "13:02");
            // 09:25 is past the 09:10 grace limit, so this trainee gets status 5 and remark
            // "Late"; the minutes still run from in to out, 225.
            Punch(trainees[1], "09:25", "13:10");
            var service = Resolve<IDailyAttendanceService>();
            var ids = trainees.Select(x => x.TraineeId).ToArray();

            service.AttendanceProcess(batch.Id, ids, Day, (int)cls.Id);
            Punch(trainees[2], "09:00", "13:00");
            // The third trainee's punches are added only after the first run. Processing that one
            // id again gives it status 0 and 240 minutes, and the assertions still see three rows,
            // one per trainee.
            service.AttendanceProcess(batch.Id, new[] { ids[2] }, Day, (int)cls.Id);

            using (var context = NewContext())
            {
                var stored = context.Set<DailyAttendance>().Where(x => x.ClassScheduleId == cls.Id).OrderBy(x => x.TraineeBatchId).ToList();
                Assert.Equal(new[] { 0, 5, 0 }, stored.Select(x => x.AttendanceStatus));
                Assert.Equal(new[] { "", "Late", "" }, stored.Select(x => x.Remark));
                // 08:58 to 13:02 is 244 minutes.
                Assert.Equal(new int?[] { 244, 225, 240 }, stored.Select(x => x.TotalMinute));
                Assert.All(stored, x => Assert.Equal("B1", x.BatchNo));
            }
        }

        // Shift 09:00-13:00 with 10 minutes' grace. Year 2099 keeps the day before the shift's end.
        [Theory]
        [InlineData("Required Both", true, false, null, 2020, "09:10", "13:00", 0)]
        [InlineData("Required Both", true, false, null, 2020, "09:11", "13:00", 5)]
        [InlineData("Required Both", true, false, null, 2020, "09:00", "12:30", 1)]
        [InlineData("Required Both", true, true, 300, 2020, "09:00", "13:00", 6)]
        [InlineData("Required Both", true, false, null, 2099, "09:05", null, 0)]
        [InlineData("Required Both", true, false, null, 2099, "09:30", null, 5)]
        [InlineData("Any Time", false, false, null, 2020, "11:40", null, 0)]
        [InlineData("Any Time", true, true, 180, 2020, "09:30", "13:00", 0)]
        [InlineData("Any Time", true, true, 180, 2020, "09:00", "10:00", 6)]
        [InlineData("Required Both", true, false, null, 2020, null, null, 1)]
        [InlineData("Any Time", false, false, null, 2020, null, null, 1)]
        public void StatusFollowsGraceMethodAndPunches(string method, bool timeRequired, bool calculateTime, int? minimumTime, int year, string inAt, string outAt, int expected)
        {
            var day = new DateTime(year, 3, 2);
            var batch = NewBatch();
            var trainee = Enrolments.Enrol(batch, "1001");
            var cls = Class(batch, day, Shift(batch, method, timeRequired, calculateTime, minimumTime));
            // Without an in time no punch is stored at all.
            if (inAt != null)
                Punch(trainee, inAt, outAt, day);
            var service = Resolve<IDailyAttendanceService>();

            // 09:10 is within the grace and gives 0; 09:11 gives 5, and leaving at 12:30, before
            // the shift's end, gives 1. With time calculated, 240 minutes under a minimum of 300
            // give 6. Under "Any Time", 210 minutes pass a minimum of 180 while 60 give 6. Without
            // time required, a lone 11:40 punch gives 0, and no punch at all gives 1.
            var processed = service.AttendanceProcess(batch.Id, new[] { trainee.TraineeId }, day, (int)cls.Id);
            // The batch view for that day, with true as its third argument, must show the same
            // status as the processed row.
            var shown = service.ViewRawAttendance(batch.Id, day, true);

            Assert.Equal(expected, processed.Single().AttendanceStatus);
            Assert.All(shown, x => Assert.Equal(expected, x.AttendanceStatus));
        }

        [Fact]
        public void BatchViewsSplitPunchDaysByClassAndByTheProvidersReaders()
        {
            var batch = NewBatch();
            var a = Enrolments.Enrol(batch, "1001");
            var b = Enrolments.Enrol(batch, "1002");
            // A class on Day without a shift setup.
            var cls = Class(batch, Day, null);
            Punch(a, "09:00", "13:00");
            Punch(a, "10:00", null, Day.AddDays(1));
            // b's punch comes through reader R9, which is not among the provider's readers;
            // NewBatch gives only R1.
            Add(new RawAttendance { TraineeId = b.TraineeId, AttendanceDate = Day.AddHours(9), ReaderId = "R9" });
            var service = Resolve<IDailyAttendanceService>();

            // Only the class day: a's and b's rows, both tied to the class.
            var classDays = service.ViewRawAttendance(batch.Id, null);
            // Only days without a class: a's 10:00 punch on the next day.
            var otherDays = service.ViewRawNonScheduleAttendance(batch.Id, null);
            var fromService = service.ViewRawAttendanceFromService(batch.Id, Day);
            var round = service.ViewRawAttendance(batch.RoundCourse.RoundId, 0, Day, Day.AddDays(1));

            Assert.Equal(2, classDays.Count);
            Assert.All(classDays, x => Assert.Equal(cls.Id, x.ClassScheduleId));
            Assert.Equal(new[] { Day.AddDays(1) }, otherDays.Select(x => x.ClassDate).Distinct());
            // Through the provider's readers only a is present; b's R9 punch leaves it at 1.
            Assert.Equal(new[] { 0, 1 }, fromService.OrderBy(x => x.TraineeBatchId).Select(x => x.AttendanceStatus));
            // The round view over two days gives both trainees on each day.
            Assert.Equal(4, round.Count);
            Assert.All(round, x => Assert.Equal(new object[] { batch.Id, "B1" }, new object[] { x.TraineeBatch.BatchId, x.BatchNo }));
        }

        [Fact]
        public void AbsenceCountsCountTheStoredAbsences()
        {
            var batch = NewBatch();
            var a = Enrolments.Enrol(batch, "1001");
            var b = Enrolments.Enrol(batch, "1002");
            for (int i = 0; i < 3; i++)
            {
                var cls = Class(batch, Day.AddDays(i), null);
                // a gets 1, 6, 0 over days 0 to 2; b gets 0, 5, 1.
                Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = a.Id, AttendanceStatus = new[] { 1, 6, 0 }[i] });
                Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = b.Id, AttendanceStatus = new[] { 0, 5, 1 }[i] });
            }
            var service = Resolve<IDailyAttendanceService>();

            // With a threshold of 2 only a qualifies, so statuses 1 and 6 both count here; its
            // expected value {2, 3} fits two absences among three classes.
            var twoOrMore = service.GetAbsentCountByTrainee(2);
            // Up to Day + 1 within this round and batch, a gets {2, 2}; b, with statuses 0 and 5,
            // is left out.
            var untilDay2 = service.GetAbsentCountByTrainee(1, Day.AddDays(1), batch.RoundCourse.RoundId, batch.Id);
            // At 10:00 on day 2, a is present (false) and b absent (true); the keys are
            // TraineeBatch ids.
            var onDay3 = service.GetAbsentCountByBatch(batch.Id, Day.AddDays(2).AddHours(10));

            Assert.Equal(new[] { 2, 3 }, twoOrMore.Single(x => x.Key.Id == a.Id).Value);
            Assert.Single(twoOrMore);
            Assert.Equal(new[] { 2, 2 }, untilDay2.Single(x => x.Key.Id == a.Id).Value);
            Assert.Single(untilDay2);
            Assert.False(onDay3[a.Id]);
            Assert.True(onDay3[b.Id]);
        }

        /// <summary>
        /// IncompleteSwap gives 6 to the row with an entry but no out time. IncompleteTime gives 6
        /// to the row whose 60 minutes fall below the shift's minimum of 180, while 240 minutes
        /// stay 0.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { 6, 0, 0 })]
        [InlineData(false, new[] { 0, 6, 0 })]
        public void IncompleteCallsMarkOnePunchOrShortRows(bool swap, int[] expected)
        {
            var batch = NewBatch();
            var trainees = new[] { Enrolments.Enrol(batch, "1001"), Enrolments.Enrol(batch, "1002"), Enrolments.Enrol(batch, "1003") };
            var cls = Class(batch, Day, Shift(batch, "Required Both", true, true, 180));
            // Rows are added without AttendanceStatus, so each starts at 0.
            Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = trainees[0].Id, AttendenceEntryTime = Day.AddHours(9) });
            Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = trainees[1].Id, AttendenceEntryTime = Day.AddHours(9), AttendaceOutTime = Day.AddHours(10), TotalMinute = 60 });
            Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = trainees[2].Id, AttendenceEntryTime = Day.AddHours(9), AttendaceOutTime = Day.AddHours(13), TotalMinute = 240 });
            var service = Resolve<IDailyAttendanceService>();
            var ids = trainees.Select(x => x.TraineeId).ToArray();

            if (swap)
                service.IncompleteSwap(ids, Day.AddHours(15));
            else
                service.IncompleteTime(ids, Day);

            using (var context = NewContext())
                Assert.Equal(expected, context.Set<DailyAttendance>().OrderBy(x => x.TraineeBatchId).Select(x => x.AttendanceStatus));
        }

        [Fact]
        public void AbsenceListsKeepTheBatchAndProviderAskedFor()
        {
            var first = NewBatch();
            // Each NewBatch call makes its own provider, so the provider filter can tell the two
            // batches apart.
            var second = NewBatch();
            var a = Enrolments.Enrol(first, "1001");
            var b = Enrolments.Enrol(second, "2001");
            foreach (var (batch, traineeBatch) in new[] { (first, a), (second, b) })
            {
                var cls = ScheduleTests.NewClass(batch, ScheduleTests.NewCourseSchedule(batch, new Module(), Day), actual: Day);
                Add(new DailyAttendance { ClassScheduleId = cls.Id, TraineeBatchId = traineeBatch.Id, AttendanceStatus = 1 });
            }
            SignIn("admin");
            var service = Resolve<IDailyAttendanceService>();

            Assert.Equal(a.Id, service.GetAbsentTraineeByBatch(first.Id).Single().TraineeBatchId);
            Assert.Equal(b.Id, service.GetTraineesAttendance(0, 0, null, null, null, second.TrainingServiceProviderId).Single().TraineeBatchId);
            Assert.Equal(b.Id, service.GetAbsentTrainees(0, 0, null, null, null, second.TrainingServiceProviderId).Single().TraineeBatchId);
            // A provider id of 0 returns the absences of both batches.
            Assert.Equal(2, service.GetAbsentTrainees(0, 0, null, null, null, 0).Count());
        }

        [Fact]
        public void AttendanceSummaryTotalsTheClassesHeldPerRoundAndCourseType()
        {
            var first = NewBatch();
            // B2 shares the round course and provider of the first batch.
            var second = Add(new Batch { BatchNo = "B2", RoundCourseId = first.RoundCourseId, TrainingServiceProviderId = first.TrainingServiceProviderId });
            var a = Enrolments.Enrol(first, "1001");
            var b = Enrolments.Enrol(first, "1002");
            var c = Enrolments.Enrol(second, "2001");
            var cls1 = Class(first, Day, null);
            // cls2 gets its own HourlyRate of 50.
            var cls2 = Add(new ClassSchedule { BatchId = second.Id, ActualDate = Day.AddDays(1), HourlyRate = 50 });
            // A third class 40 days later falls outside the ten-day range.
            Class(first, Day.AddDays(40), null);
            Add(new DailyAttendance { ClassScheduleId = cls1.Id, TraineeBatchId = a.Id, AttendanceStatus = 0 });
            Add(new DailyAttendance { ClassScheduleId = cls1.Id, TraineeBatchId = b.Id, AttendanceStatus = 1 });
            Add(new DailyAttendance { ClassScheduleId = cls2.Id, TraineeBatchId = c.Id, AttendanceStatus = 5 });
            var service = Resolve<IDailyAttendanceService>();

            var summary = service.ShowAttendanceSummary(0, Day, Day.AddDays(10)).Single();

            // Two classes of 3 + 1 hours give 8 hours; 600 fits 4 hours at the round course's rate
            // of 100 plus 4 at cls2's rate of 50.
            Assert.Equal(new object[] { first.RoundCourse.RoundId, 1, 2, 2, 8, 600m },
                new object[] { summary.RoundId, summary.CourseType, summary.TotalBatches, summary.TotalTrainees, summary.TotalHours, summary.TotalCourseFee });
            // No batch in the range has course type 2.
            Assert.Empty(service.ShowAttendanceSummary(2, Day, Day.AddDays(10)));
        }

        [Fact]
        public void ShiftSetupsAreStoredAndTheBatchsCurrentShiftFound()
        {
            var batch = NewBatch();
            var service = Resolve<IDailyAttendanceService>();
            var morning = new AttendanceSetup { ShiftInTime = "09:00", ShiftOutTime = "13:00", GraceTime = 10 };
            var evening = new AttendanceSetup { ShiftInTime = "15:00", ShiftOutTime = "19:00", GraceTime = 5, CalculateTime = true, MinimumTime = 200 };
            service.InsertAttendanceSetup(morning);
            service.InsertAttendanceSetup(evening);
            var first = new AttendanceBatchSetup { BatchId = batch.Id, AttendanceSetupId = morning.Id, IsCurrentShift = true };
            service.InsertAttendanceBatchSetup(first);

            // The first setup stops being current before the evening one is added, so exactly one
            // current shift is left for Single to read.
            first.IsCurrentShift = false;
            service.UpdateBatchAttendanceSetup(first);
            service.InsertAttendanceBatchSetup(new AttendanceBatchSetup { BatchId = batch.Id, AttendanceSetupId = evening.Id, IsCurrentShift = true });

            using (var context = NewContext())
            {
                var current = context.Set<AttendanceBatchSetup>().Where(x => x.BatchId == batch.Id && x.IsCurrentShift).Select(x => x.AttendanceSetup).Single();
                Assert.Equal(new object[] { "15:00", "19:00", 5, true, 200 }, new object[] { current.ShiftInTime, current.ShiftOutTime, current.GraceTime, current.CalculateTime, current.MinimumTime });
            }
            Assert.Equal(2, service.GetAllAttendanceSetups().Count());
            var absentSetups = Resolve<IAbsentSetupService>();
            var threshold = new AbsentSetup();
            absentSetups.Insert(threshold);
            absentSetups.Insert(new AbsentSetup());
            // Two absent setups inserted and one deleted leave one.
            absentSetups.Delete(threshold);
            Assert.Single(absentSetups.GetAll());
        }

        /// <summary>
        /// Each call creates a new round, course, round course and provider. The course's 3 + 1
        /// hours, the hourly rate of 100 and reader R1 feed the summary, status and reader tests.
        /// </summary>
        private static Batch NewBatch()
        {
            return Add(new Batch
            {
                BatchNo = "B1",
                RoundCourse = new RoundCourse { Round = new Round { RoundNo = "1" }, Course = new Course { CourseType = 1, ContactSessionHours = 3, HandSessionHours = 1 }, HourlyRate = 100 },
                TrainingServiceProvider = new TrainingServiceProvider { ShortName = "TSP", TspBioReaders = new List<TspBioReader> { new TspBioReader { ReaderId = "R1" } } }
            });
        }

        private static AttendanceBatchSetup Shift(Batch batch, string method, bool timeRequired = true, bool calculateTime = false, int? minimumTime = null)
        {
            // Every shift is current and runs 09:00 to 13:00 with ten minutes' grace; the method
            // name picks a seeded calculation method.
            return Add(new AttendanceBatchSetup
            {
                BatchId = batch.Id,
                IsCurrentShift = true,
                AttendanceSetup = new AttendanceSetup { ShiftInTime = "09:00", ShiftOutTime = "13:00", GraceTime = 10, AttendanceCalculationMethodId = SeededMethod(method, timeRequired), CalculateTime = calculateTime, MinimumTime = minimumTime }
            });
        }

        /// <summary>
        /// The id of a calculation method every new database has, set to require time or not.
        /// </summary>
        internal static int SeededMethod(string name, bool timeRequired = true)
        {
            using (var context = NewContext())
            {
                var method = context.Set<AttendanceCalculationMethod>().Single(x => x.Name == name);
                // IsTimeRequired is changed on the shared seeded row and saved, so the service
                // later reads the changed flag.
                method.IsTimeRequired = timeRequired;
                context.SaveChanges();
                return method.Id;
            }
        }

        private static ClassSchedule Class(Batch batch, DateTime day, AttendanceBatchSetup shift)
        {
            // Both the provider's date and the actual date are the class day; a null shift leaves
            // the class without a setup id.
            return Add(new ClassSchedule { BatchId = batch.Id, AcutalDateByTsp = day, ActualDate = day, AttendanceBatchSetupId = shift == null ? (int?)null : shift.Id });
        }

        private static RawAttendance Raw(TraineeBatch traineeBatch, DateTime at)
        {
            // DateOnly carries the date part, and reader R1 is the one NewBatch gives the
            // provider.
            return new RawAttendance { TraineeId = traineeBatch.TraineeId, AttendanceDate = at, DateOnly = at.Date, ReaderId = "R1" };
        }

        private static void Punch(TraineeBatch traineeBatch, string inAt, string outAt, DateTime? day = null)
        {
            // Each "HH:mm" time is added to the day, which is Day unless given; a null out time
            // stores only the in punch.
            foreach (var at in new[] { inAt, outAt }.Where(x => x != null))
                Add(Raw(traineeBatch, (day ?? Day).Add(TimeSpan.Parse(at))));
        }
    }
}
