/*
 * Provides the Enrolments helpers, which save rounds, courses, batches and enrolments straight
 * through a data context. Also tests the trainee-batch service's listing, search and cached
 * lookups on that data. Each helper saves through Save and returns the stored entity, and later
 * helpers take its id as a reference.
 */
using System.Linq;
using Autofac;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Service.Participant;
using Xunit;

namespace BRARERIX.Tests
{
    /// <summary>
    /// Rounds, batches and enrolments for the tests of the jobs that rest on them.
    /// </summary>
    internal static class Enrolments
    {
        /// <summary>
        /// Each call opens and disposes its own DataContext, so saved entities are no longer
        /// tracked afterwards. After SaveChanges, the entity carries its generated key.
        /// </summary>
        public static T Save<T>(T entity) where T : class
        {
            using (var context = new DataContext())
            {
                context.Set<T>().Add(entity);
                context.SaveChanges();
            }
            return entity;
        }

        public static Round Round(string no)
        {
            return Save(new Round { RoundNo = no });
        }

        public static Course Course(string code)
        {
            return Save(new Course { CourseId = code, CourseName = code });
        }

        /// <summary>
        /// Round and course are linked by id only, because handing the objects to a new context
        /// would add them again as new rows. The round course, CV template and provider are new and
        /// are saved along with the batch.
        /// </summary>
        public static Batch Batch(Round round, Course course, string no)
        {
            return Save(new Batch
            {
                BatchNo = no,
                RoundCourse = new RoundCourse { RoundId = round.Id, CourseId = course.Id, TraineeCvTemplate = new TraineeCvTemplate() },
                TrainingServiceProvider = new TrainingServiceProvider { Name = "TSP " + no }
            });
        }

        /// <summary>
        /// Creates a new trainee named after its number. The current and deleted flags let tests
        /// add enrolments that listings should skip.
        /// </summary>
        public static TraineeBatch Enrol(Batch batch, string traineeNo, bool current = true, bool deleted = false)
        {
            return Save(new TraineeBatch { BatchId = batch.Id, Trainee = new Trainee { TraineeNo = traineeNo, Name = traineeNo }, CurrentBatch = current, Deleted = deleted });
        }

        /// <summary>
        /// Enrols an existing trainee by id, so one trainee can hold enrolments in two batches.
        /// </summary>
        public static TraineeBatch Enrol(Batch batch, Trainee trainee, bool current = true)
        {
            return Save(new TraineeBatch { BatchId = batch.Id, TraineeId = trainee.Id, CurrentBatch = current });
        }
    }

    public class EnrolmentTests : TestDatabase
    {
        [Fact]
        public void GetTraineesListsTheBatchsCurrentTraineesWithTheirFailedResults()
        {
            var round = Enrolments.Round("R1");
            var otherRound = Enrolments.Round("R2");
            var course = Enrolments.Course("C1");
            var batch = Enrolments.Batch(round, course, "B1");
            var otherBatch = Enrolments.Batch(round, course, "B2");
            // T2 is enrolled before T1 yet listed second. T3 is not current, T4 is deleted and T5
            // sits in another batch, so none of them is listed.
            var t2 = Enrolments.Enrol(batch, "T2");
            var t1 = Enrolments.Enrol(batch, "T1");
            Enrolments.Enrol(batch, "T3", current: false);
            Enrolments.Enrol(batch, "T4", deleted: true);
            Enrolments.Enrol(otherBatch, "T5");
            var exam = Add(new BatchExamination { BatchId = batch.Id });
            // T1 has three live results, statuses 1, 2 and 0, and two of them count as failed. Its
            // deleted result does not count, and T2's single status-0 result gives 0.
            foreach (var result in new[] { new { tb = t1, status = 1, deleted = false }, new { tb = t1, status = 2, deleted = false },
                new { tb = t1, status = 0, deleted = false }, new { tb = t1, status = 1, deleted = true }, new { tb = t2, status = 0, deleted = false } })
                Add(new ExaminationMarksEntry { BatchExaminationId = exam.Id, TraineeBatchId = result.tb.Id, ResultStatus = result.status, Deleted = result.deleted });
            var service = Resolve<ITraineeBatchService>();

            var trainees = service.GetTrainees(round.Id, batch.Id);

            Assert.Equal(new[] { "T1:2", "T2:0" }, trainees.Select(x => x.TraineeBatch.Trainee.TraineeNo + ":" + x.FailedCount));
            // The round must be the batch's own, so another round gives nothing.
            Assert.Empty(service.GetTrainees(otherRound.Id, batch.Id));
            Assert.Empty(service.GetTraineeByNoOrName("T-1006"));
            service.Insert(new TraineeBatch { BatchId = batch.Id, Trainee = new Trainee { TraineeNo = "T-1006", Name = "T-1006" }, CurrentBatch = true });
            Assert.Single(service.GetTraineeByNoOrName("T-1006"));
        }

        [Fact]
        public void TheLookupsCacheTheEnrolmentsWithTheirBatchWhicheverFillsTheCache()
        {
            Enrolments.Enrol(Enrolments.Batch(Enrolments.Round("R1"), Enrolments.Course("C1"), "B1"), "T1");
            var service = Resolve<ITraineeBatchService>();
            // The email lookup runs first, in a separate lifetime scope, so it is the call that
            // fills the cache. The lookup by number or name from the outer service must still find
            // T1 with its batch.
            using (var earlierRequest = EngineContext.Current.ContainerManager.Container.BeginLifetimeScope())
                Assert.Null(earlierRequest.Resolve<ITraineeBatchService>().GetTraineeByEmail("none@training.example"));

            Assert.Single(service.GetCfTraineeByNoOrName("T1"));
        }
    }
}
