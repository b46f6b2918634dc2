/*
 * Tests the VCE examination schedule service on three jobs. It fetches a schedule's marks together
 * with the schedule and lists for selection only a batch's schedules without marks. It also finds
 * trainees who failed or were absent and still await a retake. Each test builds a batch and enrols
 * trainees, then adds schedules and marks through the services or directly.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.Schedule;
using Xunit;

namespace BRARERIX.Tests
{
    public class VceExaminationTests : TestDatabase
    {
        private static readonly DateTime Day = new DateTime(2024, 5, 1);

        [Fact]
        public void MarksOfAScheduleComeWithItAndTakeItOffTheScheduleList()
        {
            var batch = BatchExaminationTests.NewBatch();
            var trainees = new[] { "T1", "T2" }.Select(no => Enrolments.Enrol(batch, no)).ToList();
            var schedules = Resolve<IVceExaminationScheduleService>();
            var marks = Resolve<IVceExaminationMarksService>();
            var held = new VceExaminationSchedule { BatchId = batch.Id, ExaminationCode = "70-480", ExamTitle = "HTML5", ScheduleDate = Day };
            schedules.Insert(held);
            // This schedule gets no marks, so it alone should be offered for selection.
            schedules.Insert(new VceExaminationSchedule { BatchId = batch.Id, ExaminationCode = "70-483", ExamTitle = "C#", ScheduleDate = Day.AddDays(30) });
            foreach (var trainee in trainees)
                marks.Insert(new VceExaminationMarks { VceScheduleId = held.Id, TraineeBatchId = trainee.Id, ResultStatus = trainee == trainees[0] ? 0 : 1 });

            var withSchedule = schedules.GetVceMarksWithSchedule(held.Id);

            Assert.Equal(new[] { "T1:0", "T2:1" }, withSchedule.Select(x => x.TraineeBatch.Trainee.TraineeNo + ":" + x.ResultStatus));
            Assert.All(withSchedule, x => Assert.Equal("70-480", x.VceExaminationSchedule.ExaminationCode));
            Assert.Equal(new[] { "#Exam Code: 70-483 #Exam Title: C#" }, schedules.VceScheduleExaminationSelectNoExamExist(batch.Id).Select(x => x.Text));
        }

        // Results: 0 passed, otherwise failed (1) or absent (2).
        [Fact]
        public void FailedOrAbsentTraineesAreThoseOfTheScheduleStillAwaitingARetake()
        {
            var batch = BatchExaminationTests.NewBatch();
            var schedule = Add(new VceExaminationSchedule { BatchId = batch.Id, ExaminationCode = "70-480", ScheduleDate = Day });
            var other = Add(new VceExaminationSchedule { BatchId = batch.Id, ExaminationCode = "70-483", ScheduleDate = Day });
            // Enrols a trainee and stores that trainee's mark on the first schedule in one call.
            Func<string, int, VceExaminationMarks> mark = (no, result) => Add(new VceExaminationMarks { VceScheduleId = schedule.Id, ResultStatus = result,
                TraineeBatchId = Enrolments.Enrol(batch, no).Id });
            // T1 passed and is left out, while T2 failed and T3 was absent, so both count.
            mark("T1", 0);
            mark("T2", 1);
            mark("T3", 2);
            // T4 failed, but its retake result, set to 0 below, takes it off the list.
            mark("T4", 1);
            // T5 is withdrawn and left out, while T6's withdrawal is marked Deleted, so T6 still
            // counts.
            Add(new TraineeWithdrawl { TraineeBatchId = mark("T5", 1).TraineeBatchId, WithDrawlDate = Day });
            Add(new TraineeWithdrawl { TraineeBatchId = mark("T6", 2).TraineeBatchId, WithDrawlDate = Day, Deleted = true });
            using (var context = NewContext())
            {
                context.Set<VceExaminationMarks>().Single(x => x.TraineeBatch.Trainee.TraineeNo == "T4").RetakeResultStatus = 0;
                // T7 failed on the other schedule, so it is not returned for this one.
                context.Set<VceExaminationMarks>().Add(new VceExaminationMarks { VceScheduleId = other.Id, ResultStatus = 1, TraineeBatchId = Enrolments.Enrol(batch, "T7").Id });
                context.SaveChanges();
            }

            var trainees = Resolve<IVceExaminationScheduleService>().GetFaildOrAbsentTrainee(schedule.Id);

            Assert.Equal(new[] { "T2", "T3", "T6" }, trainees.Select(x => x.TraineeBatch.Trainee.TraineeNo));
        }
    }
}
