/*
 * Tests the round, course, module, round-course, batch and batch-faculty services against a test
 * database. AddRoundCourse and AddBatch store the entity graphs most tests start from. SignInTsp
 * creates a membership user in the TSP role tied to given providers, so the batch service's
 * provider filtering can be checked. The closing-date tests set end dates, previous batches and
 * class schedules directly through NewContext before calling GetBatchWithClosingDate, and one of
 * them shows that this call itself writes BatchEndDate.
 */
using System;
using System.Linq;
using System.Web.Security;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Service.RoundReference;
using Xunit;

namespace BRARERIX.Tests
{
    public class RoundReferenceTests : TestDatabase
    {
        /// <summary>
        /// Stores a round, a course and a CV template together with the round course, so one call
        /// yields all their ids. The course id and name are built from roundNo, which keeps them
        /// distinct when a test adds several.
        /// </summary>
        internal static RoundCourse AddRoundCourse(string roundNo, decimal totalHours = 0, decimal classHours = 0)
        {
            return Add(new RoundCourse
            {
                Round = new Round { RoundNo = roundNo },
                Course = new Course { CourseId = "C" + roundNo, CourseName = "Course " + roundNo, ContactSessionHours = classHours },
                TotalHours = totalHours,
                TraineeCvTemplate = new TraineeCvTemplate { TempateName = "CV" }
            });
        }

        /// <summary>
        /// Without a provider, each batch gets a new provider of its own, so a batch made this way
        /// is never linked to a provider a signed-in TSP user owns. Every batch starts on
        /// 2024-01-01 and has no end date unless endDate is given.
        /// </summary>
        internal static Batch AddBatch(string batchNo, RoundCourse roundCourse, TrainingServiceProvider tsp = null, DateTime? endDate = null)
        {
            return Add(new Batch
            {
                BatchNo = batchNo, RoundCourseId = roundCourse.Id, BatchStartDate = new DateTime(2024, 1, 1), BatchEndDate = endDate,
                TrainingServiceProviderId = (tsp ?? Add(new TrainingServiceProvider { Name = "TSP of " + batchNo })).Id
            });
        }

        /// <summary>
        /// Signs in a membership user in the TSP role, linked to the given providers.
        /// </summary>
        internal static void SignInTsp(string userName, params TrainingServiceProvider[] tsps)
        {
            // SignIn(null) runs before the membership calls, and the new user is signed in with
            // the TSP role only after its role and provider links exist.
            SignIn(null);
            var user = Membership.CreateUser(userName, "Secret#123");
            // The role is created only when missing, because Roles.CreateRole rejects a name that
            // already exists, so the helper can run again against the same database.
            if (!Roles.RoleExists("TSP"))
                Roles.CreateRole("TSP");
            Roles.AddUserToRole(userName, "TSP");
            foreach (var tsp in tsps)
                Add(new UserTrainingServiceProvider { UserId = new Guid(user.ProviderUserKey.ToString()), TrainingServiceProviderId = tsp.Id });
            SignIn(userName, "TSP");
        }

        [Fact]
        public void RoundsAreStoredAndTheCachedListFollowsEachWrite()
        {
            var rounds = Resolve<IRoundService>();
            rounds.Insert(new Round { RoundNo = "R1" });
            var second = new Round { RoundNo = "R2" };
            rounds.Insert(second);
            Assert.Equal(2, rounds.GetAll().Count);

            // second keeps the Id that Insert gave it, so Update changes that stored round. The
            // final list reflects both the rename and the delete of R1.
            second.RoundNo = "R2b";
            rounds.Update(second);
            rounds.Delete(rounds.GetAll().Single(r => r.RoundNo == "R1"));

            Assert.Equal(new[] { "R2b" }, rounds.GetAll().Select(r => r.RoundNo));
            Assert.Null(rounds.GetById(0));
            Assert.Throws<ArgumentNullException>(() => rounds.Insert(null));
        }

        [Fact]
        public void CoursesAndModulesAreStoredAndCourseTypesFiltered()
        {
            var courses = Resolve<ICourseService>();
            var modules = Resolve<IModuleService>();
            courses.Insert(new Course { CourseId = "WD", CourseName = "Web" });
            var net = new Course { CourseId = "NT", CourseName = "Network" };
            courses.Insert(net);
            // Delete is called on a course already marked Deleted, and GetAll still returns it.
            // Ordered by Id, the list shows false for the first course and true for this one, so
            // the row stays.
            net.Deleted = true;
            courses.Delete(net);
            modules.Insert(new Module { ModuleNo = "M1" });
            modules.Insert(new Module { ModuleNo = "M2" });

            Assert.Equal(new[] { false, true }, courses.GetAll().OrderBy(c => c.Id).Select(c => c.Deleted));
            Assert.Equal(2, modules.GetAll().Count);
            // Of the ids 1, 3 and 7 only two yield a course type, so 7 adds nothing. Null returns
            // all four types.
            Assert.Equal(new[] { "Long Course", "Short Course" }, courses.CourseTypes(new[] { 1, 3, 7 }).Select(t => t.Text));
            Assert.Equal(4, courses.CourseTypes(null).Count);
            Assert.Null(modules.GetById(0));
        }

        [Fact]
        public void RoundCoursesCarryTheirCourseRoundModulesAndOutline()
        {
            var roundCourses = Resolve<IRoundCourseService>();
            var first = AddRoundCourse("R1");
            var round = Add(new Round { RoundNo = "R2" });
            // The second round course reuses the first one's course and CV template under round
            // R2, so both rows show the name Course R1.
            roundCourses.Insert(new RoundCourse { RoundId = round.Id, CourseId = first.CourseId, TraineeCvTemplateId = first.TraineeCvTemplateId });
            var module = Add(new Module { ModuleName = "HTML" });
            roundCourses.InsertRoundCourseMoudle(new RoundCourseModule { RoundCourseId = first.Id, ModuleId = module.Id, ModuleName = "HTML" });
            roundCourses.ComputerFundamentalsCourseDetailInsert(new ComputerFundamentalsCourseDetail { RoundCourseId = first.Id, SerialNo = 1 });
            roundCourses.ComputerFundamentalsCourseDetailInsert(new ComputerFundamentalsCourseDetail { RoundCourseId = first.Id, SerialNo = 2 });

            Assert.Equal(new[] { "R1 Course R1", "R2 Course R1" }, roundCourses.GetAll().Select(rc => rc.Round.RoundNo + " " + rc.Course.CourseName).OrderBy(x => x));
            Assert.Single(roundCourses.Search(rc => rc.RoundId == round.Id));
            // The link comes back with its Module loaded, so the module name is readable through
            // it.
            Assert.Equal("HTML", roundCourses.GetAllRoundCourseMoudle().Single().Module.ModuleName);
            Assert.Equal(2, roundCourses.ComputerFundamentalsCourseDetailGetAll().Count(d => d.RoundCourseId == first.Id));
            Assert.Null(roundCourses.GetById(0));
        }

        [Fact]
        public void TspUsersSeeOnlyTheBatchesOfTheirProviders()
        {
            var roundCourse = AddRoundCourse("R1");
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var ownBatch = AddBatch("B1", roundCourse, own);
            var otherBatch = AddBatch("B2", roundCourse);
            // otherBatch has the provider AddBatch created for it, and tsp1 is not linked to that
            // provider.
            SignInTsp("tsp1", own);
            var batches = Resolve<IBatchService>();

            Assert.Equal(new[] { "B1" }, batches.GetAll().Select(b => b.BatchNo));
            Assert.Equal(new[] { "B1" }, batches.Search(b => b.RoundCourse.Round.RoundNo == "R1").Select(b => b.BatchNo));
            Assert.NotNull(batches.GetById(ownBatch.Id));
            // GetById applies the same provider filter as GetAll and Search, returning null for a
            // batch the user may not see.
            Assert.Null(batches.GetById(otherBatch.Id));
            Assert.Equal("Own", batches.GetTspByBatch(ownBatch.Id).Name);

            // Signed in as Administrator, the filter no longer applies. The inserted B3 makes
            // three batches and the other provider's batch is found again.
            SignIn("admin", "Administrator");
            batches.Insert(new Batch { BatchNo = "B3", RoundCourseId = roundCourse.Id, TrainingServiceProviderId = own.Id });
            Assert.Equal(3, batches.GetAll().Count());
            Assert.NotNull(batches.GetById(otherBatch.Id));
            // For an unknown batch, GetTspByBatch returns an object with a null Name rather than
            // null itself.
            Assert.Null(batches.GetTspByBatch(0).Name);
        }

        [Theory]
        [InlineData(0, null, "B1 B2 B3 B4")]
        [InlineData(1, null, "B2 B3")]
        [InlineData(2, null, "B4")]
        [InlineData(2, "2024-03-01", "B3")]
        public void BatchesWithClosingDateFilterByCompletionAndRaiseDate(int isClassCompleted, string raiseDate, string expected)
        {
            // B1 has no end date but becomes B4's previous batch, while B2 and B3 end on 28 Feb
            // and 1 Mar. With isClassCompleted 0 all four come back, and 1 keeps the two with end
            // dates. 2 keeps only B4, since B1 also lacks an end date but is left out as another
            // batch's previous batch. A raise date of 1 Mar with 2 returns just B3, the batch
            // ending that day.
            var roundCourse = AddRoundCourse("R1");
            var transferred = AddBatch("B1", roundCourse);
            AddBatch("B2", roundCourse, endDate: new DateTime(2024, 2, 28));
            AddBatch("B3", roundCourse, endDate: new DateTime(2024, 3, 1));
            var open = AddBatch("B4", roundCourse);
            // PreviousBatchId is set in a fresh context after both batches are stored, because
            // AddBatch has no parameter for it.
            using (var context = NewContext())
            {
                context.Set<Batch>().Find(open.Id).PreviousBatchId = transferred.Id;
                context.SaveChanges();
            }

            var batches = Resolve<IBatchService>().GetBatchWithClosingDate(new[] { roundCourse.RoundId }, null, null, isClassCompleted,
                raiseDate == null ? (DateTime?)null : DateTime.Parse(raiseDate));

            Assert.Equal(expected, string.Join(" ", batches.Select(b => b.BatchNo).OrderBy(b => b)));
        }

        [Theory]
        [InlineData(false, null, "B1")]
        [InlineData(true, null, "B2 B3")]
        [InlineData(false, "2024-03-01", "B1 B3")]
        [InlineData(true, "2024-03-01", "B3")]
        public void BatchesWithClosingDateKeepThoseEndedByTheDate(bool isClassCompleted, string closingDate, string expected)
        {
            // B1 never ends, B2 ends the day before 1 Mar and B3 ends on it. Without a date, false
            // gives the open B1 and true gives the two ended ones. With 1 Mar, B3 appears among
            // both the open and the completed batches, while B2, which ended earlier, is in
            // neither.
            var roundCourse = AddRoundCourse("R1");
            AddBatch("B1", roundCourse);
            AddBatch("B2", roundCourse, endDate: new DateTime(2024, 2, 28));
            AddBatch("B3", roundCourse, endDate: new DateTime(2024, 3, 1));

            var batches = Resolve<IBatchService>().GetBatchWithClosingDate(closingDate == null ? (DateTime?)null : DateTime.Parse(closingDate), isClassCompleted);

            Assert.Equal(expected, string.Join(" ", batches.Select(b => b.BatchNo).OrderBy(b => b)));
        }

        [Theory]
        [InlineData(3, 1, true)]   // 3 classes of 10 hours make up 30 hours
        [InlineData(2, 1, false)]  // 20 of 30 hours
        [InlineData(2, 2, true)]   // the batch started at its second class
        public void ABatchIsClosedOnTheDayItsClassesMakeUpTheCourseHours(int heldClasses, int classStartingNo, bool closed)
        {
            // Each class is worth 10 hours against 30 in total, and counting starts at
            // ClassStartingNo, so the classes before it count as held. Three classes from number 1
            // make 30 hours, and two make 20, which leaves the batch open. Two classes from number
            // 2 make (2 - 1 + 2) × 10 = 30.
            var roundCourse = AddRoundCourse("R1", totalHours: 30, classHours: 10);
            var batch = AddBatch("B1", roundCourse);
            using (var context = NewContext())
            {
                context.Set<Batch>().Find(batch.Id).ClassStartingNo = classStartingNo;
                var schedule = context.Set<CourseSchedule>().Add(new CourseSchedule { RoundCourseId = roundCourse.Id, ScheduleDate = DateTime.Today });
                for (var day = 1; day <= heldClasses; day++)
                    context.Set<ClassSchedule>().Add(new ClassSchedule { BatchId = batch.Id, CourseSchedule = schedule, ActualDate = new DateTime(2024, 5, day) });
                // A deleted class with a date and a class with no ActualDate are added. If either
                // counted, two held classes from number 1 would reach 30 hours and close the
                // batch, which the false case rules out.
                context.Set<ClassSchedule>().Add(new ClassSchedule { BatchId = batch.Id, CourseSchedule = schedule, ActualDate = new DateTime(2024, 6, 1), Deleted = true });
                context.Set<ClassSchedule>().Add(new ClassSchedule { BatchId = batch.Id, CourseSchedule = schedule });
                context.SaveChanges();
            }

            // This call is what closes the batch. A closed batch is missing from the open list,
            // and its BatchEndDate, read back in a new context, is the date of the last held
            // class, such as 3 May for three classes.
            var open = Resolve<IBatchService>().GetBatchWithClosingDate(null);

            Assert.Equal(!closed, open.Any(b => b.Id == batch.Id));
            using (var context = NewContext())
                Assert.Equal(closed ? new DateTime(2024, 5, heldClasses) : (DateTime?)null, context.Set<Batch>().Find(batch.Id).BatchEndDate);
        }

        [Fact]
        public void BatchFacultyIsFoundByBatchAndClassDateAndByFaculty()
        {
            var batch = AddBatch("B1", AddRoundCourse("R1"));
            var faculty = Add(new Trainee { Name = "Rahim" });
            var module = Add(new Module { ModuleName = "HTML" });
            var batchFaculties = Resolve<IBatchFacultyService>();
            batchFaculties.Insert(new BatchFaculty { BatchId = batch.Id, FacultyId = faculty.Id, ModuleId = module.Id, ClassStartDate = new DateTime(2024, 1, 10) });
            batchFaculties.Insert(new BatchFaculty { BatchId = batch.Id, FacultyId = Add(new Trainee { Name = "Karim" }).Id, ModuleId = module.Id, ClassStartDate = new DateTime(2024, 2, 10) });

            // The faculty with the latest ClassStartDate not after the given date is returned. 1
            // Mar picks the one starting 10 Feb, 1 Feb picks the one starting 10 Jan, and 9 Jan,
            // before both, gives null.
            Assert.Equal("Karim", batchFaculties.GetFacultyByBatch(batch.Id, new DateTime(2024, 3, 1)).Faculty.Name);
            Assert.Equal("Rahim", batchFaculties.GetFacultyByBatch(batch.Id, new DateTime(2024, 2, 1)).Faculty.Name);
            Assert.Null(batchFaculties.GetFacultyByBatch(batch.Id, new DateTime(2024, 1, 9)));
            Assert.Equal("B1", batchFaculties.GetByFacultyId(faculty.Id).Single().Batch.BatchNo);
        }
    }
}
