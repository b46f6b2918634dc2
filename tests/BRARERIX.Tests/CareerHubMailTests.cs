/*
 * Checks the filters of IMailService.GetCareerHubMails and the paging of
 * IJobPostService.SearchJobpostTrainee against rows stored by each test. Mail stores a career-hub
 * log sent at a given time to the given trainees. It writes the mail's name into each trainee
 * row's body, so results can be told apart by name.
 */
using System;
using System.Linq;
using BRARERIX.Entity.MailLog;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.Mail;
using BRARERIX.Service.Transaction;
using Xunit;

namespace BRARERIX.Tests
{
    public class CareerHubMailTests : TestDatabase
    {
        private static void Mail(string name, string sent, params Trainee[] trainees)
        {
            Add(new CareerHubMailLog
            {
                CreateDate = DateTime.Parse(sent),
                CareerHubMailTrainees = trainees.Select(t => new CareerHubMailTrainee { TraineeId = t.Id, MailBody = name }).ToList()
            });
        }

        /// <summary>
        /// Expected lists are newest first: M3 (1 April), M2 (5 March), M4 (2 March), M1 (1 March).
        /// Round R1 holds T1 and T2, so M3, sent only to T3 of R2, drops out. Batch B3 keeps M3 and
        /// M4 through T3. T2 is in R1, so asking for R2 and T2 together finds nothing.
        /// </summary>
        [Theory]
        [InlineData("none", "M3,M2,M4,M1")]
        [InlineData("from a day", "M3,M2,M4")]
        [InlineData("to a day, its evening in", "M2,M4,M1")]
        [InlineData("round", "M2,M4,M1")]
        [InlineData("batch", "M3,M4")]
        [InlineData("trainee", "M2")]
        [InlineData("round and trainee", "")]
        public void CareerHubMailsAreFilteredByDateRoundBatchAndTrainee(string filter, string expected)
        {
            var r1 = Enrolments.Round("R1");
            var r2 = Enrolments.Round("R2");
            var course = Enrolments.Course("C1");
            var b1 = Enrolments.Batch(r1, course, "B1");
            var b3 = Enrolments.Batch(r2, course, "B3");
            var t1 = Enrolments.Enrol(b1, "T1").Trainee;
            var t2 = Enrolments.Enrol(Enrolments.Batch(r1, course, "B2"), "T2").Trainee;
            var t3 = Enrolments.Enrol(b3, "T3").Trainee;
            Mail("M1", "2024-03-01 10:00", t1);
            Mail("M2", "2024-03-05 18:00", t2);
            Mail("M3", "2024-04-01 09:00", t3);
            Mail("M4", "2024-03-02 12:00", t1, t3);
            var service = Resolve<IMailService>();

            // An end day of 5 March still keeps M2, sent at 18:00 that day, while a start day of 2
            // March keeps M4, sent at noon, and drops M1.
            var mails = filter == "from a day" ? service.GetCareerHubMails(new DateTime(2024, 3, 2), null, null, null, null)
                : filter == "to a day, its evening in" ? service.GetCareerHubMails(null, new DateTime(2024, 3, 5), null, null, null)
                : filter == "round" ? service.GetCareerHubMails(null, null, r1.Id, null, null)
                : filter == "batch" ? service.GetCareerHubMails(null, null, null, b3.Id, null)
                : filter == "trainee" ? service.GetCareerHubMails(null, null, null, null, "T2")
                : filter == "round and trainee" ? service.GetCareerHubMails(null, null, r2.Id, null, "T2")
                : service.GetCareerHubMails(null, null, null, null, null);

            Assert.Equal(expected, string.Join(",", mails.ToList().Select(x => x.CareerHubMailTrainees.First().MailBody)));
        }

        [Fact]
        public void CvReferralsArePagedNewestFirst()
        {
            var batch = Enrolments.Batch(Enrolments.Round("R1"), Enrolments.Course("C1"), "B1");
            var post = Add(new JobPost { Position = "Developer" });
            foreach (var no in new[] { "T1", "T2", "T3" })
                Add(new JobPostTrainee { JobPostId = post.Id, TraineeId = Enrolments.Enrol(batch, no).TraineeId });

            // Three referrals at two to a page: the second page holds only T1, the oldest.
            var page = Resolve<IJobPostService>().SearchJobpostTrainee(2, 2, x => x.JobPostId == post.Id);

            Assert.Equal(new[] { "T1" }, page.Select(x => x.Trainee.TraineeNo));
        }
    }
}
