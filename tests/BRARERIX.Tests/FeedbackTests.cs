/*
 * Tests the instructor and trainee feedback services. Deleting through the service is expected to
 * keep the row stored with its Deleted flag set and a delete date filled in. Filtered searches and
 * batch listings should then leave the row out.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction.Feedback;
using BRARERIX.Service.Participant;
using BRARERIX.Service.Transaction.Feedback;
using Xunit;

namespace BRARERIX.Tests
{
    public class FeedbackTests : TestDatabase
    {
        [Fact]
        public void DeletingAnInstructorFeedbackKeepsItFlaggedDeleted()
        {
            var batch = Enrolments.Batch(Enrolments.Round("R1"), Enrolments.Course("C1"), "B1");
            var faculty = Enrolments.Enrol(batch, "F1").Trainee;
            var kept = Add(new InstructorFeedback { BatchId = batch.Id, FacultyId = faculty.Id, FeedBackDetails = "kept" });
            var dropped = Add(new InstructorFeedback { BatchId = batch.Id, FacultyId = faculty.Id, FeedBackDetails = "dropped" });
            var service = Resolve<IInstructorFeedbackService>();

            service.Delete(service.GetById(dropped.Id));

            using (var context = NewContext())
            {
                // Ordered by id, stored[1] is the dropped row, since it was added second.
                var stored = context.Set<InstructorFeedback>().OrderBy(x => x.Id).ToList();
                Assert.Equal(new[] { false, true }, stored.Select(x => x.Deleted));
                Assert.NotNull(stored[1].DeleteDate);
            }
            // Search applies the caller's predicate, so here it is the filter that drops the
            // flagged row.
            Assert.Equal(new[] { kept.Id }, service.Search(x => !x.Deleted).Select(x => x.Id));
        }

        [Fact]
        public void TraineeFeedbackIsListedByBatchAndDeleted()
        {
            var batch = Enrolments.Batch(Enrolments.Round("R1"), Enrolments.Course("C1"), "B1");
            var enrolment = Enrolments.Enrol(batch, "T1");
            var status = Add(new FeedbackStatus());
            var service = Resolve<IFeedbackService>();
            var first = new FeedbackTrainee { TraineeBatchId = enrolment.Id, FeedbackStatusId = status.Id, Subject = "Lab", CreateDate = DateTime.Today };
            service.Insert(first);
            service.Insert(new FeedbackTrainee { TraineeBatchId = enrolment.Id, FeedbackStatusId = status.Id, Subject = "Fan", CreateDate = DateTime.Today });

            service.Delete(first);

            // Listing by batch and status returns only "Fan", because "Lab" was deleted through
            // the service.
            Assert.Equal(new[] { "Fan" }, service.GetAll(null, batch.Id, status.Id).Select(x => x.Subject));
        }
    }
}
