/*
 * Tests the WCF attendance and class-time services by constructing them directly, on rows added
 * through the base class's Add and read back through NewContext. The reader-facing
 * AttendanceService calls take a user name and password, so their tests first create reader1 with
 * CreateReader. AddBatch builds a batch together with its round course, its provider and that
 * provider's bio reader, so batches can be found by reader id. The ClassTimeChange tests pass no
 * credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Security;
using BioAttendanceService;
using BioAttendanceService.DataContractClass;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction.Attendance;
using BRARERIX.Stubs.WebHost;
using Xunit;

namespace BRARERIX.Tests
{
    /// <summary>
    /// The WCF attendance service (AttendanceService, ClassTimeChange) as the ServiceHost creates it.
    /// </summary>
    public class AttendanceServiceTests : TestDatabase
    {
        /// <summary>
        /// Both values appear as InlineData arguments below, so they must stay compile-time
        /// constants.
        /// </summary>
        private const string Reader = "reader1", Password = "S3cret!pass";

        /// <summary>
        /// Clears the current request, then creates reader1 as an approved user (the true argument)
        /// and fails the test unless Membership reports Success.
        /// </summary>
        private static void CreateReader()
        {
            WebRequestHost.SignOut();
            MembershipCreateStatus status;
            Membership.CreateUser(Reader, Password, null, null, null, true, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
        }

        /// <summary>
        /// A round not yet saved (Id 0) goes in as a new object with the batch, while a saved one
        /// is linked only by RoundId; so in OpenBatchesAreListedAllAndByReader the first call adds
        /// round 46 and the next two reuse it. A null endDate leaves the batch open, and
        /// ClassStartingNo 2 sets where CourseClassSchedule begins.
        /// </summary>
        private static Batch AddBatch(Round round, string batchNo, string readerId, DateTime? endDate = null)
        {
            var tsp = new TrainingServiceProvider { Name = "TSP " + batchNo, TspBioReaders = new[] { new TspBioReader { ReaderId = readerId } } };
            return Add(new Batch
            {
                BatchNo = batchNo, BatchStartDate = new DateTime(2024, 1, 7), BatchEndDate = endDate, ClassStartingNo = 2,
                TrainingServiceProvider = tsp, RoundCourse = new RoundCourse { RoundId = round.Id, Round = round.Id == 0 ? round : null, HourlyRate = 250, OnlineHourlyRate = 200 }
            });
        }

        /// <summary>
        /// The returned TraineeBatch supplies both Id and TraineeId to the tests.
        /// </summary>
        private static TraineeBatch AddTrainee(Batch batch, string traineeNo)
        {
            return Add(new TraineeBatch { BatchId = batch.Id, CurrentBatch = true, Trainee = new Trainee { TraineeNo = traineeNo, Name = "Trainee " + traineeNo } });
        }

        [Fact]
        public void AttendanceEntryAnswersDateExpiredAndStoresNothing()
        {
            CreateReader();
            var batch = AddBatch(new Round { RoundNo = "40" }, "B1", "R-01");
            AddTrainee(batch, "400101");

            // Trainee 400101 is passed as a number that matches TraineeNo "400101", on the batch's
            // reader R-01.
            var answer = new AttendanceService().AttendanceEntry(Reader, Password, "", 400101, "R-01");

            Assert.StartsWith("Date Expired", answer);
            using (var context = NewContext())
                Assert.Empty(context.Set<RawAttendance>());
        }

        [Fact]
        public void ReaderGetsRoundsBatchesAndTraineesWithStatus()
        {
            CreateReader();
            var round = new Round { RoundNo = "41" };
            var batch = AddBatch(round, "B2", "R-02");
            AddBatch(new Round { RoundNo = "42" }, "B3", "R-03");
            var first = AddTrainee(batch, "410102");
            var second = AddTrainee(batch, "410101");
            var schedule = Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = 1 });
            Add(new DailyAttendance { TraineeBatchId = first.Id, ClassScheduleId = schedule.Id, BatchNo = "B2", AttendanceStatus = 2 });
            var service = new AttendanceService();

            // The expected order puts round 42, added after 41, first.
            Assert.Equal(new[] { "42", "41" }, service.GetRounds(Reader, Password, "").Select(r => r.RoundNo));
            Assert.Equal(new[] { "B2" }, service.GatBatchesSelect(Reader, Password, "", round.Id).Select(b => b.BatchNo));
            // The first trainee's id is passed, and only the other trainee of the batch, 410101,
            // is expected back.
            Assert.Equal(new[] { "410101" }, service.GetTrainees(Reader, Password, "", first.TraineeId).Select(t => t.TraineeNo));
            var status = service.GetTraineesWithStatus(Reader, Password, "", round.Id, batch.Id);
            // The expected order is the reverse of the order the trainees were added. A trainee
            // with no DailyAttendance row gets status 0, while the first trainee keeps its stored
            // 2.
            Assert.Equal(new[] { second.Id, first.Id }, status.Select(s => s.TraineeBatchId));
            Assert.Equal(new[] { 0, 2 }, status.Select(s => s.AttendanceStatus));
            Assert.Equal("410102", status[1].TraineeBatch.Trainee.TraineeNo);
        }

        /// <summary>
        /// Both a wrong password for reader1 and an unknown user must give empty lists from all
        /// four calls rather than an exception.
        /// </summary>
        [Theory]
        [InlineData(Reader, "wrong-pass")]
        [InlineData("stranger", Password)]
        public void ReaderWithWrongCredentialsGetsEmptyLists(string userName, string password)
        {
            CreateReader();
            var round = new Round { RoundNo = "43" };
            var batch = AddBatch(round, "B4", "R-04");
            AddTrainee(batch, "430101");
            var service = new AttendanceService();

            Assert.Empty(service.GetRounds(userName, password, ""));
            Assert.Empty(service.GatBatchesSelect(userName, password, "", round.Id));
            Assert.Empty(service.GetTrainees(userName, password, "", 0));
            Assert.Empty(service.GetTraineesWithStatus(userName, password, "", round.Id, batch.Id));
        }

        [Fact]
        public void ClassTimeOfABatchDayIsAddedFoundUpdatedAndDeleted()
        {
            var batch = AddBatch(new Round { RoundNo = "44" }, "B5", "R-05");
            var other = AddBatch(new Round { RoundNo = "45" }, "B6", "R-06");
            var day = new DateTime(2024, 3, 10);
            new ClassTimeChange().AddClassTimeAssing(new ClassTimeAssignDatacontract { BatchId = batch.Id, ClassDate = day, ClassStartTime = "09:00", ClassEndTime = "13:00", Approved = true });

            var service = new ClassTimeChange();
            // Existence is decided by batch and date alone: 10 March 2024 15:00 finds the 10 March
            // entry, but 11 March or another batch does not.
            Assert.True(service.IsExistClassTimeAssing(new ClassTimeAssignDatacontract { BatchId = batch.Id, ClassDate = day.AddHours(15) }));
            Assert.False(service.IsExistClassTimeAssing(new ClassTimeAssignDatacontract { BatchId = other.Id, ClassDate = day }));
            Assert.False(service.IsExistClassTimeAssing(new ClassTimeAssignDatacontract { BatchId = batch.Id, ClassDate = day.AddDays(1) }));

            // Both reads go through the contract's serializer, as over SOAP: no query type, no proxy.
            var id = service.GetAll().Single().Id;
            // Only the absence of an exception is checked; the written bytes go to a MemoryStream
            // that is never read.
            new DataContractSerializer(typeof(List<ClassTimeAssign>)).WriteObject(new MemoryStream(), service.GetAll());
            new DataContractSerializer(typeof(ClassTimeAssign)).WriteObject(new MemoryStream(), new ClassTimeChange().GetById(id));
            // Approved is not sent in this update, yet the stored row below still holds true, so
            // the update must leave Approved as it was.
            new ClassTimeChange().UpdateClassTimeAssing(new ClassTimeAssignDatacontract { Id = id, BatchId = batch.Id, ClassDate = day, ClassStartTime = "14:00", ClassEndTime = "18:00" });
            using (var context = NewContext())
            {
                var stored = context.Set<ClassTimeAssign>().Single();
                Assert.Equal(new object[] { day, "14:00", "18:00", true }, new object[] { stored.ClassDate, stored.ClassStartTime, stored.ClassEndTime, stored.Approved });
            }

            // Deletion takes a ClassTimeAssign entity, not the data contract, identified by the Id
            // read above.
            new ClassTimeChange().DeleteClassTimeAssing(new ClassTimeAssign { Id = id, BatchId = batch.Id, ClassDate = day });
            using (var context = NewContext())
                Assert.Empty(context.Set<ClassTimeAssign>());
        }

        /// <summary>
        /// B9 is the only batch with an end date (1 Feb 2024), and it is left out both of the full
        /// list and of the lookup by its reader R-09. R-00 matches no provider.
        /// </summary>
        [Fact]
        public void OpenBatchesAreListedAllAndByReader()
        {
            var round = new Round { RoundNo = "46" };
            var open = AddBatch(round, "B7", "R-07");
            AddBatch(round, "B8", "R-08");
            AddBatch(round, "B9", "R-09", new DateTime(2024, 2, 1));
            var service = new ClassTimeChange();

            // OrderBy keeps the check independent of the order in which GetAllTspBatches returns
            // batches.
            Assert.Equal(new[] { "B7", "B8" }, service.GetAllTspBatches().Select(b => b.BatchNo).OrderBy(n => n));
            Assert.Equal(new[] { open.Id }, service.GetTspBatches("R-07").Select(b => b.Id));
            Assert.Empty(service.GetTspBatches("R-09"));
            Assert.Empty(service.GetTspBatches("R-00"));
        }

        [Fact]
        public void ReviewClassIsRecordedForToday()
        {
            var batch = AddBatch(new Round { RoundNo = "47" }, "B10", "R-10");
            var other = AddBatch(new Round { RoundNo = "48" }, "B11", "R-11");
            // The expected ClassDate is today in Bangladesh Standard Time (UTC+6): at 20:00 UTC on
            // 10 March the date is already 11 March.
            var today = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time")).Date;

            // No date is sent; the stored ClassDate comes from the service.
            new ClassTimeChange().InsertReviewClass(new ReviewClassDataContract { BatchId = batch.Id, ExamType = "Monthly", Note = "revision" });

            var service = new ClassTimeChange();
            Assert.True(service.IsExistReviewClass(new ReviewClassDataContract { BatchId = batch.Id }));
            Assert.False(service.IsExistReviewClass(new ReviewClassDataContract { BatchId = other.Id }));
            using (var context = NewContext())
            {
                var stored = context.Set<ReviewClass>().Single();
                Assert.Equal(new object[] { today, "Monthly", "revision" }, new object[] { stored.ClassDate, stored.ExamType, stored.Note });
            }
        }

        [Fact]
        public void CourseClassScheduleListsTheTopicsFromTheStartingClassWithApprovedFaculty()
        {
            var batch = AddBatch(new Round { RoundNo = "49" }, "B12", "R-12");
            var taught = Add(new Module { ModuleName = "Databases" });
            var untaught = Add(new Module { ModuleName = "Networks" });
            var faculty = Add(new Trainee { TraineeNo = "9001", Name = "Faculty" });
            Add(new BatchFaculty { BatchId = batch.Id, ModuleId = taught.Id, FacultyId = faculty.Id, Recommendation = true });
            // Four topics for the batch's round course, Unit 0 to Unit 3 dated 7 to 10 Jan 2024;
            // the first three belong to the module whose faculty is recommended.
            var topics = new[] { taught, taught, taught, untaught }.Select((m, i) =>
                Add(new CourseSchedule { RoundCourseId = batch.RoundCourseId, ModuleId = m.Id, CompetencyUnit = "Unit " + i, ScheduleDate = new DateTime(2024, 1, 7 + i) })).ToList();
            // Only Unit 2 has a held class, on 10 Jan 2024; Unit 3 has a class with no actual
            // date.
            var held = Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = topics[2].Id, AcutalDateByTsp = new DateTime(2024, 1, 10) });
            Add(new ClassSchedule { BatchId = batch.Id, CourseScheduleId = topics[3].Id });

            var rows = new ClassTimeChange().CourseClassSchedule(batch.Id);

            // With ClassStartingNo 2 the rows begin at Unit 1, the second topic. Unit 3 is absent
            // because its module has no recommended faculty.
            Assert.Equal(new[] { "Unit 1", "Unit 2" }, rows.Select(r => r.CompetencyUnit));
            // A topic with no class gives ClassScheduleId 0 (a long) and an empty ActualDate. A
            // held class gives its date as day/month/year, e.g. "10/01/2024".
            Assert.Equal(new object[] { 0L, "" }, new object[] { rows[0].ClassScheduleId, rows[0].ActualDate });
            Assert.Equal(new object[] { held.Id, "10/01/2024", "Databases" }, new object[] { rows[1].ClassScheduleId, rows[1].ActualDate, rows[1].ModuleName });
        }

        [Fact]
        public void NewClassScheduleIsSavedOncePerDayAtTheBatchRate()
        {
            var batch = AddBatch(new Round { RoundNo = "50" }, "B13", "R-13");
            var shift = Add(new AttendanceBatchSetup { BatchId = batch.Id, IsCurrentShift = true, AttendanceSetup = new AttendanceSetup() });
            var model = new ClassScheduleDataContract { BatchId = batch.Id, CourseScheduleId = 5 };

            Assert.Equal("Successfully Saved", new ClassTimeChange().SaveNewClassSchedule(model));
            // The same batch and schedule a second time answers "Already exist" and adds no row,
            // as Single below confirms.
            Assert.Equal("Already exist", new ClassTimeChange().SaveNewClassSchedule(model));
            using (var context = NewContext())
            {
                var stored = context.Set<ClassSchedule>().Single();
                // The rate stored is the round course's HourlyRate of 250, not its
                // OnlineHourlyRate of 200. The schedule is tied to the batch's current-shift
                // setup.
                Assert.Equal(new object[] { 5, shift.Id, 250m }, new object[] { stored.CourseScheduleId, stored.AttendanceBatchSetupId, stored.HourlyRate });
            }
        }

        [Fact]
        public void NewClassScheduleNeedsTheBatchsCurrentShift()
        {
            var batch = AddBatch(new Round { RoundNo = "51" }, "B14", "R-14");
            Add(new AttendanceBatchSetup { BatchId = batch.Id, IsCurrentShift = false, AttendanceSetup = new AttendanceSetup() });

            // The batch's only setup has IsCurrentShift false, so the service answers with this
            // message and stores nothing.
            Assert.Equal("Batch attendance setup not found.", new ClassTimeChange().SaveNewClassSchedule(new ClassScheduleDataContract { BatchId = batch.Id, CourseScheduleId = 5 }));
            using (var context = NewContext())
                Assert.Empty(context.Set<ClassSchedule>());
        }
    }
}
