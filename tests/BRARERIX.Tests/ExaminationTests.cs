/*
 * Tests the examination services. It covers course examinations and their soft delete, exam
 * subjects linked to course examinations and round courses, the exam list offered for a batch, and
 * how marks entries are narrowed to the providers of a user signed in with the TSP role. Data goes
 * in through the services or Add, and results are read back through the same services.
 */
using System;
using System.Linq;
using System.Web.Security;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Service.Examination;
using Xunit;

namespace BRARERIX.Tests
{
    public class ExaminationTests : TestDatabase
    {
        [Fact]
        public void CourseExaminationsAreStoredSearchedAndSoftDeleted()
        {
            var service = Resolve<ICourseExaminationService>();
            service.Insert(new CourseExamination { RoundCourseId = 1, ExamShortNo = 1, ExamNo = "E1" });
            service.Insert(new CourseExamination { RoundCourseId = 2, ExamShortNo = 1, ExamNo = "F1" });

            // Deleted is set before Delete is called. A freshly resolved service then sees only E1
            // among undeleted rows, yet GetAll still counts both, so the row is kept.
            var exam = service.Search(x => x.RoundCourseId == 2).Single();
            exam.Deleted = true;
            service.Delete(exam);

            Assert.Equal(new[] { "E1" }, Resolve<ICourseExaminationService>().Search(x => !x.Deleted).Select(x => x.ExamNo));
            Assert.Equal(2, service.GetAll().Count);
            Assert.Null(service.GetById(0));
        }

        [Fact]
        public void ExaminationSubjectsAreLinkedToCourseExaminationsAndRoundCourses()
        {
            var service = Resolve<IExaminationSubjectService>();
            var english = new ExaminationSubject { Name = "English" };
            var maths = new ExaminationSubject { Name = "Maths" };
            service.Insert(english);
            service.Insert(maths);
            // The same InsertCourseExamination name takes both link types. The searches below pick
            // their overload by the type given to the lambda parameter.
            service.InsertCourseExamination(new CourseExaminationSubject { CourseExaminationId = 1, ExamSubjectId = english.Id, SortNo = 1 });
            service.InsertCourseExamination(new CourseExaminationSubject { CourseExaminationId = 2, ExamSubjectId = maths.Id, SortNo = 1 });
            service.InsertCourseExamination(new RoundCourseExaminationSubject { RoundCourseId = 7, ExamSubjectId = maths.Id, CutOffMark = 40 });
            service.InsertCourseExamination(new RoundCourseExaminationSubject { RoundCourseId = 8, ExamSubjectId = english.Id, CutOffMark = 50 });

            Assert.Equal("Maths", service.Search(x => x.Name == "Maths").Single().Name);
            Assert.Equal(english.Id, service.SearchCourseExamination((CourseExaminationSubject x) => x.CourseExaminationId == 1).Single().ExamSubjectId);
            Assert.Equal(40, service.SearchCourseExamination((RoundCourseExaminationSubject x) => x.RoundCourseId == 7).Single().CutOffMark);
            Assert.Equal(2, service.GetAllRoundCourseExamination().Count());
            Assert.Null(service.GetByIdCourseExamination(0));
        }

        [Fact]
        public void ScheduledExamsOfABatchAreListedWithTheirDate()
        {
            // The batch's round course 5 decides which exams are offered, so X1, on round course
            // 6, is left out.
            var batch = Add(new Batch { BatchNo = "B1", RoundCourseId = 5, BatchStartDate = DateTime.Today });
            var date = new DateTime(2015, 3, 5);
            Add(new CourseExamination { RoundCourseId = 5, ExamShortNo = 2, ExamNo = "E2", ScheduleDate = date });
            Add(new CourseExamination { RoundCourseId = 5, ExamShortNo = 1, ExamNo = "E1", ScheduleDate = date.AddDays(7) });
            // E3 has no date and E4 is deleted, so neither is listed.
            Add(new CourseExamination { RoundCourseId = 5, ExamShortNo = 3, ExamNo = "E3" });
            Add(new CourseExamination { RoundCourseId = 5, ExamShortNo = 4, ExamNo = "E4", ScheduleDate = date, Deleted = true });
            Add(new CourseExamination { RoundCourseId = 6, ExamShortNo = 1, ExamNo = "X1", ScheduleDate = date });
            var service = Resolve<IExaminationMarksEntryService>();

            // Each item's text is the exam number, a dash, and the date as two-digit day,
            // two-digit month and four-digit year. E1 comes first; it has both the lower short
            // number and the later date.
            Assert.Equal(new[] { "E1 - 12/03/2015", "E2 - 05/03/2015" }, service.GetVceCoursesExamination(batch.Id).Select(x => x.Text));
        }

        [Theory]
        [InlineData("TSP", 1)]
        [InlineData("Admin", 2)]
        public void MarksAreNarrowedToTheProvidersOfATspUser(string role, int expected)
        {
            // Setup runs with no user signed in, and the test signs in as the new user only
            // afterwards.
            SignIn(null);
            var user = Membership.CreateUser("centre1", "Secret#123");
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var other = Add(new TrainingServiceProvider { Name = "Other" });
            // The user is linked to the first provider only.
            Add(new UserTrainingServiceProvider { UserId = (Guid)user.ProviderUserKey, TrainingServiceProviderId = own.Id });
            var service = Resolve<IExaminationMarksEntryService>();
            // Each provider gets one batch, one enrolment and one marks entry of 30 objective
            // marks, inserted through the service.
            foreach (var tsp in new[] { own, other })
            {
                var batch = Add(new Batch { BatchNo = tsp.Name, TrainingServiceProviderId = tsp.Id, BatchStartDate = DateTime.Today });
                var traineeBatch = Add(new TraineeBatch { BatchId = batch.Id, TraineeId = 1 });
                service.Insert(new ExaminationMarksEntry { BatchExaminationId = 1, TraineeBatchId = traineeBatch.Id, ObjectiveMarks = 30 });
            }

            // With the TSP role, only the linked provider's entry is seen. The Admin role sees
            // both entries, for GetAll and Search alike.
            SignIn("centre1", role);

            Assert.Equal(expected, service.GetAll().Count);
            Assert.Equal(expected, service.Search(x => x.ObjectiveMarks == 30).Count);
            Assert.Empty(service.Search(x => x.ObjectiveMarks > 30));
        }
    }
}
