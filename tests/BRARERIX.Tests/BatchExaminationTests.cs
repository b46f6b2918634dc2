/*
 * Stores examination data through TestDatabase's Add and checks what IBatchExaminationService
 * reads back from it. NewBatch, NewExamination, NewSitting and Mark build a batch, a course
 * examination, sittings of a given type, and one marks entry per trainee and sitting. NewSittings
 * combines them into a seven-trainee scenario that three tests share. Each test stores its own
 * rows before it resolves the service. The tests cover publishing, the result mail, the
 * per-sitting trainee lookups, the status lists and the class-hour windows.
 */
using System;
using System.Linq;
using System.Web.Security;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Service.Examination;
using Xunit;

namespace BRARERIX.Tests
{
    public class BatchExaminationTests : TestDatabase
    {
        /// <summary>
        /// Fixed date of the original sitting; the retake and absent sittings fall seven days
        /// later, and the asserts compare these dates exactly.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 1);

        /// <summary>
        /// Internal and static, so other test classes in the assembly can call it. The course type
        /// is 1 unless given; the class-schedule test passes 0 for its Computer Fundamentals cases.
        /// </summary>
        internal static Batch NewBatch(int courseType = 1)
        {
            // Three contact hours plus one hands-on hour make the four hours per class that the
            // class-schedule windows count in.
            var course = new Course { CourseId = "C1", CourseName = "Web", CourseType = courseType, ContactSessionHours = 3, HandSessionHours = 1 };
            var roundCourse = new RoundCourse { Round = new Round { RoundNo = "R1" }, Course = course, TraineeCvTemplate = new TraineeCvTemplate() };
            return Add(new Batch { BatchNo = "B1", RoundCourse = roundCourse, BatchStartDate = Day,
                TrainingServiceProvider = new TrainingServiceProvider { ShortName = "TSP", Name = "Centre" } });
        }

        private static CourseExamination NewExamination(Batch batch, string examNo)
        {
            // ExamShortNo is taken from the length of examNo, so "E1" and "E2" both get 2.
            return Add(new CourseExamination { RoundCourseId = batch.RoundCourseId, ExamNo = examNo, ExamShortNo = examNo.Length, ExamMonth = 3, ExamYear = 2024 });
        }

        private static BatchExamination NewSitting(Batch batch, CourseExamination exam, ExaminationMarksEntry.ExaminationTypeE type, DateTime date)
        {
            // ExamDate and EvidanceExamDate get the same date; the lookups tell original, retake
            // and absent sittings apart by ExamType.
            return Add(new BatchExamination { BatchId = batch.Id, CourseExaminationId = exam.Id, ExamType = (int)type, ExamDate = date, EvidanceExamDate = date });
        }

        /// <summary>
        /// Stores one marks entry linking a sitting and a trainee's enrolment. The result uses 0
        /// passed, 1 failed, 2 absent, and ea, 0 unless given, is the EaMarks value later asserted.
        /// </summary>
        private static void Mark(BatchExamination sitting, TraineeBatch trainee, int result, decimal ea = 0)
        {
            Add(new ExaminationMarksEntry { BatchExaminationId = sitting.Id, TraineeBatchId = trainee.Id, ResultStatus = result, EaMarks = ea });
        }

        // Results: 0 passed, 1 failed, 2 absent. T1 passed; T2 failed twice; T3 absent, then
        // passed the absent examination; T4 failed, then passed the re-take; T5 absent twice;
        // T6 failed and withdrew; T7 failed and has not sat again.
        private Batch NewSittings(out CourseExamination exam)
        {
            var batch = NewBatch();
            exam = NewExamination(batch, "E1");
            var original = NewSitting(batch, exam, ExaminationMarksEntry.ExaminationTypeE.ORIGINAL, Day);
            // The retake and absent sittings share the same day, a week after the original.
            var retake = NewSitting(batch, exam, ExaminationMarksEntry.ExaminationTypeE.RETAKE, Day.AddDays(7));
            var absent = NewSitting(batch, exam, ExaminationMarksEntry.ExaminationTypeE.ABSENT, Day.AddDays(7));
            // Enrols T1 to T7 in order, so t[i] is trainee "T" + (i + 1).
            var t = Enumerable.Range(1, 7).Select(i => Enrolments.Enrol(batch, "T" + i)).ToArray();
            // Original result per trainee in T1..T7 order: T3 and T5 absent; T2, T4, T6 and T7
            // failed.
            int[] originalResults = { 0, 1, 2, 1, 2, 1, 1 };
            for (int i = 0; i < 7; i++)
                Mark(original, t[i], originalResults[i]);
            // Second sittings: T2 fails the retake, T3 passes the absent sitting, T4 passes the
            // retake and T5 is absent again; T6 and T7 get none.
            Mark(retake, t[1], 1);
            Mark(absent, t[2], 0);
            Mark(retake, t[3], 0);
            Mark(absent, t[4], 2);
            // T6 withdraws on the day of the original sitting.
            Add(new TraineeWithdrawl { TraineeBatchId = t[5].Id, WithDrawlDate = Day });
            return batch;
        }

        [Fact]
        public void ProviderSeesASittingsMarksOnlyOnceItIsPublished()
        {
            var batch = NewBatch();
            var exam = NewExamination(batch, "E1");
            var trainee = Enrolments.Enrol(batch, "T1");
            var service = Resolve<IBatchExaminationService>();
            // ExamType is left at 0, the type the marks query is then asked for through its last
            // argument.
            var original = new BatchExamination { BatchId = batch.Id, CourseExaminationId = exam.Id, ExamDate = Day, EvidanceExamDate = Day };
            service.Insert(original);
            // A type 1 sitting that is never published, so after the original is published it is
            // the only entry ExaminationToBePublished returns.
            service.Insert(new BatchExamination { BatchId = batch.Id, CourseExaminationId = exam.Id, ExamType = 1, ExamDate = Day.AddDays(7), EvidanceExamDate = Day });
            Mark(original, trainee, 0, 40);
            // "TSP" is the short name of the batch's provider; before the original has a
            // PublishedDate, the marks query returns null to this user.
            SignIn("centre", "TSP");

            Assert.Null(service.GetBatchExaminationMarksDetails(batch.Id, exam.Id, 0));
            original.PublishedDate = Day.AddDays(2);
            // Update stores the PublishedDate, and after it the query returns the stored 40
            // EaMarks.
            service.Update(original);

            Assert.Equal(40, service.GetBatchExaminationMarksDetails(batch.Id, exam.Id, 0).ExaminationMarksEntries.Single().EaMarks);
            Assert.Equal(new[] { 1 }, service.ExaminationToBePublished().Select(x => x.ExamType));
        }

        [Fact]
        public void ResultMailIsQueuedForTheProviderWithTheSubjectOfCourseAndSitting()
        {
            // Creates the user whose name is the last argument of both calls.
            Membership.CreateUser("officer", "Pass-word1", "officer@training.example");
            var service = Resolve<IBatchExaminationService>();

            // Type 1 with a Computer Fundamentals course gives the "[Re-take]" tag in the subject;
            // the batch number, month and year give "Batch: B1, March-2024".
            service.ExaminationPublishMail("Officer <officer@training.example>", new[] { "tsp@training.example" }, null, "01/04/2024", 2024, "March", "B1", "15/03/2024",
                "<table/>", "Authority", 1, (int)CourseType.CF, "officer");
            // A mid-monthly sitting of a long course gets a subject without the re-take tag; this
            // call passes two To addresses and a CC list.
            service.ExaminationPublishMail("Officer <officer@training.example>", new[] { "tsp@training.example", "pm@training.example" }, new[] { "cc@training.example" }, "01/04/2024", 2024, "March", "B2", "15/03/2024",
                "<table/>", "Authority", (int)ExaminationMarksEntry.ExaminationTypeE.MID_MONTHLY, (int)CourseType.LongCourse, "officer");

            using (var context = NewContext())
            {
                // Ordered by Id, so logs[0] is the first call's mail.
                var logs = context.Set<EmailLog>().OrderBy(x => x.Id).ToList();
                Assert.Equal(new[] { "[exam] Computer Fundamentals Assessment  [Re-take]  Records of Batch: B1, March-2024",
                    "[exam] Mid-Monthly Assessment  Records of Batch: B2, March-2024" }, logs.Select(x => x.Subject));
                // The To list is stored as one comma-joined string, in the given order.
                Assert.Equal("tsp@training.example,pm@training.example", logs[1].ToAddress);
                Assert.All(logs, x => Assert.Equal(EmailLogResult.EmailLogEntityType.TrainingServiceProvider, x.EntityTypeId));
                Assert.Contains("<table/>", logs[0].MailBody);
            }
        }

        /// <summary>
        /// Traced on NewSittings: Original takes every trainee except the withdrawn T6. Retake
        /// takes those who failed the original (T2, T4, T7), and Absent takes those absent from it
        /// (T3, T5). Failed drops T4 after its passed retake and drops the withdrawn T6. Special
        /// takes T2 and T5, who failed or were absent at both sittings.
        /// </summary>
        [Theory]
        [InlineData("Original", "T1 T2 T3 T4 T5 T7")]
        [InlineData("Retake", "T2 T4 T7")]
        [InlineData("Absent", "T3 T5")]
        [InlineData("Failed", "T2 T7")]
        [InlineData("Special", "T2 T5")]
        public void EachSittingLookupSelectsItsTrainees(string sitting, string expected)
        {
            CourseExamination exam;
            var batch = NewSittings(out exam);
            var service = Resolve<IBatchExaminationService>();
            // Method groups of the five lookups, each taking the batch id and the course
            // examination id and returning marks entries.
            var lookups = new System.Collections.Generic.Dictionary<string, Func<int, int, System.Collections.Generic.List<ExaminationMarksEntry>>>
            {
                { "Original", service.GetTraineesForOriginalExamination }, { "Retake", service.GetTraineesForRetakeExamination },
                { "Absent", service.GetTraineesForAbsentExamination }, { "Failed", service.GetTraineesForFailedExamination },
                { "Special", service.GetTraineesForSpecialExamination }
            };

            var entries = lookups[sitting](batch.Id, exam.Id);

            Assert.Equal(expected, string.Join(" ", entries.Select(x => x.TraineeBatch.Trainee.TraineeNo)));
            // A trainee without marks of that sitting gets a new entry on the batch's sitting.
            if (sitting == "Retake")
                Assert.Equal(new[] { false, false, true }, entries.Select(x => x.Id == 0 && x.BatchExamination.ExamType == 1));
        }

        [Fact]
        public void StatusListsShowEachTraineesResultWithItsSittings()
        {
            CourseExamination exam;
            var batch = NewSittings(out exam);
            var service = Resolve<IBatchExaminationService>();

            // One row per trainee for the course examination, the withdrawn T6 included, with the
            // original, retake and absent results side by side.
            var rows = service.GetTraineesExaminationStatusByCourse(exam.Id, batch.Id);
            // The second argument, 1, is the course type of NewBatch's course.
            var final = service.GetTraineeExaminationStatus(batch.RoundCourse.RoundId, 1, 0);

            Assert.Equal(7, rows.Count);
            var t2 = rows.Single(x => x.TraineeBatch.Trainee.TraineeNo == "T2");
            var t3 = rows.Single(x => x.TraineeBatch.Trainee.TraineeNo == "T3");
            // T2 failed both sittings it sat and has no absent sitting, so that column is null.
            Assert.Equal(new int?[] { 1, 1, null }, new[] { t2.ResultStatus, t2.RetakeResultStatus, t2.AbsentResultStatus });
            // T3 was absent from the original and passed the absent sitting.
            Assert.Equal(new int?[] { 2, null, 0 }, new[] { t3.ResultStatus, t3.RetakeResultStatus, t3.AbsentResultStatus });
            // The last sitting gives the result: 0 passed, 1 failed, 2 absent.
            Assert.Equal("T1:0 T2:1 T3:0 T4:0 T5:2 T6:1 T7:1", string.Join(" ", final.Select(x => x.TraineeBatch.Trainee.TraineeNo + ":" + x.ResultStatus)));
            // Asked for the CourseType.CF value instead, the status list of this batch comes back
            // empty.
            Assert.Empty(service.GetTraineeExaminationStatus(batch.RoundCourse.RoundId, (int)CourseType.CF, 0));
        }

        // Classes of 4 hours (3 contact, 1 hands-on) on days 0 to 3; the Computer Fundamentals
        // outline gives its classes 2, 6 and 4 hours, and the fourth the course's 4. E1 is held on
        // day 1, E2 on day 3; T2 is absent from the class of day 2.
        [Theory]
        [InlineData(false, 8, 16, "E2", 2, 1)]
        [InlineData(true, 2, 8, "E1", 1, 1)]
        [InlineData(true, 12, 16, "E2", 1, 1)]
        public void ClassScheduleLookupsTakeTheExaminationAndAttendanceBetweenTheHourBounds(bool cf, int fromHours, int toHours, string examNo, int classes, int t2Present)
        {
            // Course type 0 for the Computer Fundamentals cases, whose class hours come from the
            // outline below; 1 otherwise, where each class counts the course's 3 + 1 hours.
            var batch = NewBatch(cf ? 0 : 1);
            // Outline lines with serial numbers 1 to 3 and 2, 6 and 4 contact hours, stored for
            // the batch's round course.
            var outline = new[] { 2m, 6m, 4m }.Select((hours, i) => new ComputerFundamentalsCourseDetail { RoundCourseId = batch.RoundCourseId, SerialNo = i + 1, ContactSessionHours = hours });
            foreach (var line in outline)
                Add(line);
            var topic = Add(new CourseSchedule { RoundCourseId = batch.RoundCourseId, Module = new Module { ModuleNo = "M1" }, ScheduleDate = Day });
            // Four classes of one topic on days 0 to 3, in date order.
            var schedules = Enumerable.Range(0, 4).Select(i => Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = topic.Id, ActualDate = Day.AddDays(i) })).ToArray();
            var t1 = Enrolments.Enrol(batch, "T1");
            var t2 = Enrolments.Enrol(batch, "T2");
            foreach (var schedule in schedules)
            {
                Add(new DailyAttendance { TraineeBatchId = t1.Id, ClassScheduleId = schedule.Id });
                // Only schedules[2], the class of day 2, gets status 1 for T2; every other row
                // keeps 0.
                Add(new DailyAttendance { TraineeBatchId = t2.Id, ClassScheduleId = schedule.Id, AttendanceStatus = schedule == schedules[2] ? 1 : 0 });
            }
            foreach (var exam in new[] { "E1", "E2" })
            {
                var sitting = NewSitting(batch, NewExamination(batch, exam), ExaminationMarksEntry.ExaminationTypeE.ORIGINAL, Day.AddDays(exam == "E1" ? 1 : 3));
                // T1's EaMarks are 10 for E1 and 20 for E2, so the asserted marks show which
                // examination was picked.
                Mark(sitting, t1, 0, exam == "E1" ? 10 : 20);
                Mark(sitting, t2, 1, 5);
            }
            var service = Resolve<IBatchExaminationService>();

            // In the plain case, 8 to 16 hours covers the classes ending at 12 and 16 hours (days
            // 2 and 3), which gives E2 and two classes, with T2 present at one. For CF the running
            // totals are 2, 8, 12 and 16, so 2 to 8 takes only day 1 with E1. In the same way, 12
            // to 16 takes only day 3 with E2.
            var attendance = cf ? service.GetCfExaminationByClassSchedule(new[] { batch.Id }, fromHours, toHours)
                : service.GetExaminationByClassSchedule(new[] { batch.Id }, fromHours, toHours);

            Assert.Equal(examNo, attendance.ExamNo);
            Assert.Equal(classes, attendance.TotalClassCount);
            var rows = attendance.TraineeExaminationAttendances;
            Assert.Equal(new[] { "T1", "T2" }, rows.Select(x => x.TraineeNo));
            Assert.Equal(examNo == "E1" ? 10 : 20, rows[0].EaMarks);
            Assert.Equal(new[] { classes, t2Present }, rows.Select(x => x.TotalPresent));
        }

        [Fact]
        public void ExaminationsOfATraineeOrACourseExaminationCarryEachSitting()
        {
            CourseExamination exam;
            var batch = NewSittings(out exam);
            int t3;
            using (var context = NewContext())
                t3 = context.Set<TraineeBatch>().Single(x => x.Trainee.TraineeNo == "T3").TraineeId;
            var service = Resolve<IBatchExaminationService>();

            var byTrainee = service.GetExaminationByTraineeId(t3).TraineeExaminationAttendances.Single();
            var byExam = service.GetExaminationByCourseExaminationId(batch.Id, exam.Id, 0).TraineeExaminationAttendances;

            // T3's result is 0, from the passed absent sitting held a week after Day.
            Assert.Equal(new object[] { "T3", 0, Day.AddDays(7) }, new object[] { byTrainee.TraineeNo, byTrainee.ResultStatus, byTrainee.ExamDateAbsent });
            Assert.Equal(7, byExam.Count);
            Assert.Equal(Day.AddDays(7), byExam.Single(x => x.TraineeNo == "T2").ExamDateRetake);
            // T6 has no second sitting; its row carries the withdrawal date stored by NewSittings.
            Assert.Equal(Day, byExam.Single(x => x.TraineeNo == "T6").WithdrawlDate);
        }
    }
}
