/*
 * Tests the course and class schedule services. NewBatch stores a batch with its own round,
 * course, template and provider, and NewCourseSchedule adds a topic to that batch's round course.
 * NewClass records a held class for a batch and topic, optionally with the attendance shift it
 * used. The attendance tests add a shift with NewShift and trainees with raw punches with
 * Punching. They then read the one class awaiting approval from ApprovalPanding and check the
 * counts and statuses it computes.
 */
using System;
using System.Linq;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.Schedule;
using Xunit;

namespace BRARERIX.Tests
{
    public class ScheduleTests : TestDatabase
    {
        /// <summary>
        /// Each call builds a separate round course and provider named from no, so batches made
        /// with different numbers never share course schedules.
        /// </summary>
        internal static Batch NewBatch(string no, int classStartingNo = 0, DateTime? endDate = null)
        {
            return Add(new Batch
            {
                BatchNo = no, BatchStartDate = DateTime.Today, BatchEndDate = endDate, ClassStartingNo = classStartingNo,
                RoundCourse = new RoundCourse
                {
                    Round = new Round { RoundNo = "R" + no },
                    Course = new Course { CourseId = "C" + no, CourseName = "Course " + no },
                    TraineeCvTemplate = new TraineeCvTemplate { TempateName = "Default" }
                },
                TrainingServiceProvider = new TrainingServiceProvider { ShortName = "T" + no, Name = "TSP " + no }
            });
        }

        internal static CourseSchedule NewCourseSchedule(Batch batch, Module module, DateTime date, bool deleted = false)
        {
            return Add(new CourseSchedule { RoundCourseId = batch.RoundCourseId, ModuleId = module.Id, ScheduleDate = date, Deleted = deleted });
        }

        /// <summary>
        /// byTsp fills AcutalDateByTsp and actual fills ActualDate; the tests leave ActualDate null
        /// for a class that is still pending. Day is always 1.
        /// </summary>
        internal static ClassSchedule NewClass(Batch batch, CourseSchedule courseSchedule, DateTime? byTsp = null, DateTime? actual = null, int? setupId = null)
        {
            return Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = courseSchedule.Id, AcutalDateByTsp = byTsp, ActualDate = actual, AttendanceBatchSetupId = setupId, Day = 1 });
        }

        [Fact]
        public void CourseScheduleAndModulesOfABatch()
        {
            var batch = NewBatch("B1");
            var other = NewBatch("B2");
            var m1 = Add(new Module { ModuleNo = "M1" });
            var m2 = Add(new Module { ModuleNo = "M2" });
            var otherModule = Add(new Module { ModuleNo = "M3" });
            Add(new RoundCourseModule { RoundCourseId = batch.RoundCourseId, ModuleId = m1.Id });
            Add(new RoundCourseModule { RoundCourseId = batch.RoundCourseId, ModuleId = m2.Id });
            Add(new RoundCourseModule { RoundCourseId = other.RoundCourseId, ModuleId = otherModule.Id });
            var day1 = NewCourseSchedule(batch, m1, DateTime.Today);
            var day2 = NewCourseSchedule(batch, m2, DateTime.Today.AddDays(1));
            // The deleted topic and the other batch's topic must both be left out, so only day1
            // and day2 come back, each with its Module loaded. The modules returned are those of
            // this batch's round course only.
            NewCourseSchedule(batch, m2, DateTime.Today.AddDays(2), deleted: true);
            NewCourseSchedule(other, otherModule, DateTime.Today);
            var service = Resolve<ICourseScheduleService>();

            var schedule = service.CourseScheduleByBatchId(batch.Id).ToList();
            var modules = service.ModuleByBatchId(batch.Id).Select(x => x.ModuleNo).OrderBy(x => x).ToList();

            Assert.Equal(new[] { day1.Id, day2.Id }, schedule.Select(x => x.Id).OrderBy(x => x));
            Assert.All(schedule, x => Assert.NotNull(x.Module));
            Assert.Equal(new[] { "M1", "M2" }, modules);
        }

        [Fact]
        public void NextSchedulesAreTheFirstTopicsNotYetHeld()
        {
            var module = Add(new Module { ModuleNo = "M1" });
            var running = NewBatch("B1");
            // B2 starts at class 3 with no class held. B3 ends today and is expected to get no
            // next schedule.
            var lateStart = NewBatch("B2", classStartingNo: 3);
            var ended = NewBatch("B3", endDate: DateTime.Today);
            var topics = Enumerable.Range(1, 3).Select(i => NewCourseSchedule(running, module, DateTime.Today.AddDays(i))).ToList();
            var lateTopics = Enumerable.Range(1, 4).Select(i => NewCourseSchedule(lateStart, module, DateTime.Today.AddDays(i))).ToList();
            NewCourseSchedule(ended, module, DateTime.Today);
            // Only the first of B1's three topics has a held class, so B1's next topic is
            // topics[1], reported with that topic's ScheduleDate as its ActualDate.
            NewClass(running, topics[0], DateTime.Today);

            var next = Resolve<IClassScheduleService>().GetNextSchedules().OrderBy(x => x.BatchNo).ToList();

            Assert.Equal(new[] { "B1", "B2" }, next.Select(x => x.BatchNo));
            Assert.Equal(topics[1].Id, next[0].CourseScheduleId);
            Assert.Equal(topics[1].ScheduleDate, next[0].ActualDate);
            // B2's next topic is the third, lateTopics[2], because a starting number of 3 passes
            // over the first two.
            Assert.Equal(lateTopics[2].Id, next[1].CourseScheduleId);
        }

        private static AttendanceBatchSetup NewShift(Batch batch)
        {
            // The shift runs 09:00 to 13:00 with GraceTime 10 and MinimumTime 120. It is linked to
            // the batch as the current shift, which the classes reference through
            // AttendanceBatchSetupId.
            var setup = Add(new AttendanceSetup { ShiftInTime = "09:00", ShiftOutTime = "13:00", GraceTime = 10, AttendanceCalculationMethodId = DailyAttendanceTests.SeededMethod("Required Both"), CalculateTime = true, MinimumTime = 120 });
            return Add(new AttendanceBatchSetup { BatchId = batch.Id, AttendanceSetupId = setup.Id, IsCurrentShift = true });
        }

        /// <summary>
        /// Each trainee gets a current enrolment in the batch and one raw attendance row per punch
        /// at that time of the day. With no punches the trainee has no rows.
        /// </summary>
        private static Trainee Punching(Batch batch, DateTime day, string no, params string[] punches)
        {
            var trainee = Add(new Trainee { TraineeNo = no, Name = "Trainee " + no });
            Add(new TraineeBatch { BatchId = batch.Id, TraineeId = trainee.Id, CurrentBatch = true });
            foreach (var punch in punches)
                Add(new RawAttendance { TraineeId = trainee.Id, AttendanceDate = day.Add(TimeSpan.Parse(punch)) });
            return trainee;
        }

        [Fact]
        public void ApprovalPendingClassesCountTheirAttendance()
        {
            var day = DateTime.Today.AddDays(-2);
            var batch = NewBatch("B1");
            var module = Add(new Module { ModuleNo = "M1" });
            var topic = NewCourseSchedule(batch, module, day);
            var shift = NewShift(batch);
            // This class has only the provider's date, so it is pending. The class the day before
            // also has an ActualDate and is expected to be left out.
            var pending = NewClass(batch, topic, day, null, shift.Id);
            NewClass(batch, NewCourseSchedule(batch, module, day.AddDays(-1)), day.AddDays(-1), day.AddDays(-1), shift.Id);
            var onTime = Punching(batch, day, "01", "09:00", "13:05");
            var late = Punching(batch, day, "02", "09:20", "13:05");
            // Against the 09:00 start and a grace of 10, arriving at 09:00 is present and 09:20 is
            // late. The third trainee leaves at 09:30 and is incomplete, and the fourth has no
            // punches.
            var shortStay = Punching(batch, day, "03", "09:00", "09:30");
            var absent = Punching(batch, day, "04");
            var faculty = Add(new Trainee { TraineeNo = "1001" });
            Add(new BatchFaculty { BatchId = batch.Id, ModuleId = module.Id, FacultyId = faculty.Id });
            // The faculty is linked to the class's module and punches 8.9 hours into the day, at
            // 08:54, before the shift starts.
            Add(new RawAttendance { TraineeId = faculty.Id, AttendanceDate = day.AddHours(8.9) });

            var process = Resolve<IClassScheduleService>().ApprovalPanding().Single();

            Assert.Equal(pending.Id, process.Id);
            // Present is 2 because the late trainee counts together with the one on time. The
            // short stay is the one incomplete trainee, and the absent trainee is in neither
            // count.
            Assert.Equal(2, process.Present);
            Assert.Equal(1, process.Incomplete);
            Assert.Equal(1, process.FacultiPresent);
            var status = process.DailyAttendances.ToDictionary(x => x.TraineeBatch.TraineeId, x => x.AttendanceStatus);
            Assert.Equal((int)AttendanceStatus.Present, status[onTime.Id]);
            Assert.Equal((int)AttendanceStatus.Late, status[late.Id]);
            Assert.Equal((int)AttendanceStatus.Incomplete, status[shortStay.Id]);
            Assert.Equal((int)AttendanceStatus.Absent, status[absent.Id]);
        }

        [Theory]
        [InlineData(null, (int)AttendanceStatus.Late)]
        [InlineData(true, (int)AttendanceStatus.Present)]
        [InlineData(false, (int)AttendanceStatus.Late)]
        public void AnApprovedClassTimeReplacesTheShift(bool? approvedTimeChange, int expected)
        {
            var day = DateTime.Today.AddDays(-2);
            var batch = NewBatch("B1");
            var topic = NewCourseSchedule(batch, Add(new Module { ModuleNo = "M1" }), day);
            NewClass(batch, topic, day, null, NewShift(batch).Id);
            // Punches at 10:05 and 14:05 are late against the 09:00 shift but within the grace of
            // 10 for a 10:00 class. So only an approved ClassTimeAssign for that batch and day
            // gives Present, and an unapproved one, like none at all, leaves the shift in force.
            if (approvedTimeChange != null)
                Add(new ClassTimeAssign { BatchId = batch.Id, ClassDate = day, ClassStartTime = "10:00", ClassEndTime = "14:00", Approved = approvedTimeChange.Value });
            Punching(batch, day, "01", "10:05", "14:05");

            var process = Resolve<IClassScheduleService>().ApprovalPanding().Single();

            Assert.Equal(expected, process.DailyAttendances.Single().AttendanceStatus);
        }
    }
}
