/*
 * Tests the application, transfer and Zoom link services against stored data, mainly that a user
 * signed in for a training service provider sees only records of that provider's batches while an
 * administrator sees all. Fixtures go in through Add on separate contexts and services come from
 * the test's scope. The signed-in user is set before each query, since results depend on it.
 * Results are compared as sorted, space-joined subjects, so their order does not matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.StatusActivity;
using BRARERIX.Service.RoundReference;
using BRARERIX.Service.Schedule;
using BRARERIX.Service.Transaction;
using BRARERIX.Service.Transaction.StatusActivity;
using Xunit;
using static BRARERIX.Tests.RoundReferenceTests;

namespace BRARERIX.Tests
{
    public class TransactionTests : TestDatabase
    {
        /// <summary>
        /// The trainee is created with its TraineeBatch in the same save.
        /// </summary>
        private static TraineeBatch AddTraineeBatch(Batch batch, string traineeNo)
        {
            return Add(new TraineeBatch { BatchId = batch.Id, Trainee = new Trainee { TraineeNo = traineeNo } });
        }

        /// <summary>
        /// Round R1 has B1 (of the provider "Own") and B2, round R2 has B3 (of "Own"); one
        /// application in each batch: A1 on 10 January, A2 on 20 January, A3 on 1 February.
        /// </summary>
        private (TrainingServiceProvider Own, Batch[] Batches) AddApplications()
        {
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var r1 = AddRoundCourse("R1");
            // B2 is given no provider, so a user of Own is expected to see the applications of B1
            // and B3 only.
            var batches = new[] { AddBatch("B1", r1, own), AddBatch("B2", r1), AddBatch("B3", AddRoundCourse("R2"), own) };
            var dates = new[] { new DateTime(2024, 1, 10), new DateTime(2024, 1, 20), new DateTime(2024, 2, 1) };
            var applications = Resolve<IStatusActivityService>();
            for (var i = 0; i < 3; i++)
                applications.Insert(new StatusApprovel { TraineeBatchId = AddTraineeBatch(batches[i], "T" + i).Id, Subject = "A" + (i + 1), DateCreated = dates[i], MessageStatus = i == 0 ? 0 : 1 });
            return (own, batches);
        }

        private static string Subjects(IEnumerable<StatusApprovel> applications)
        {
            return string.Join(" ", applications.Select(a => a.Subject).OrderBy(s => s));
        }

        [Fact]
        public void TspUsersSeeOnlyTheApplicationsOfTheirBatches()
        {
            var own = AddApplications().Own;
            var applications = Resolve<IStatusActivityService>();
            SignInTsp("tsp1", own);
            // All null arguments mean no filter, so only the provider's scope narrows the result.
            Assert.Equal("A1 A3", Subjects(applications.Search(null, null, null, null, null)));

            SignIn("admin", "Administrator");
            Assert.Equal("A1 A2 A3", Subjects(applications.Search(null, null, null, null, null)));
            // No row has Id 0, so GetById returns null.
            Assert.Null(applications.GetById(0));
        }

        /// <summary>
        /// Round R1 holds B1 and B2, giving A1 A2. With round R2 and batch B1 only A1 comes back,
        /// so a given batch is expected to win over the round. The dates 20 January to 1 February
        /// take in A2 and A3, so both bounds count. An end of 19 January leaves A1, and R1 with
        /// status 1 drops A1, whose status is 0.
        /// </summary>
        [Theory]
        [InlineData("R1", null, null, null, null, "A1 A2")]
        [InlineData("R2", "B1", null, null, null, "A1")]
        [InlineData(null, null, "2024-01-20", "2024-02-01", null, "A2 A3")]
        [InlineData(null, null, null, "2024-01-19", null, "A1")]
        [InlineData("R1", null, null, null, 1, "A2")]
        public void ApplicationsAreSearchedByRoundOrBatchDatesAndStatus(string roundNo, string batchNo, string from, string to, int? status, string expected)
        {
            var batches = AddApplications().Batches;
            SignIn("admin", "Administrator");
            int? roundId = roundNo == null ? (int?)null : Resolve<IRoundService>().GetAll().Single(r => r.RoundNo == roundNo).Id;
            int? batchId = batchNo == null ? (int?)null : batches.Single(b => b.BatchNo == batchNo).Id;

            // Dates come as strings because attribute arguments cannot be DateTime values.
            var found = Resolve<IStatusActivityService>().Search(roundId, batchId, from == null ? (DateTime?)null : DateTime.Parse(from), to == null ? (DateTime?)null : DateTime.Parse(to), status);

            Assert.Equal(expected, Subjects(found));
        }

        [Fact]
        public void TransfersAreStoredWithBothTraineeBatches()
        {
            var roundCourse = AddRoundCourse("R1");
            var from = AddBatch("B1", roundCourse);
            var to = AddBatch("B2", roundCourse);
            var first = AddTraineeBatch(from, "T1");
            var second = AddTraineeBatch(from, "T2");
            var transfers = Resolve<ITraineeTransferService>();
            // Each transfer moves a trainee to a new TraineeBatch in B2 for the same trainee.
            transfers.Insert(new List<TraineeTransfer>
            {
                new TraineeTransfer { FromTraineeBatchId = first.Id, ToTraineeBatchId = Add(new TraineeBatch { BatchId = to.Id, TraineeId = first.TraineeId }).Id },
                new TraineeTransfer { FromTraineeBatchId = second.Id, ToTraineeBatchId = Add(new TraineeBatch { BatchId = to.Id, TraineeId = second.TraineeId }).Id }
            });
            // Deleting the second transfer leaves one transfer targeting B2, which the Single
            // below requires.
            transfers.Delete(transfers.Search(t => t.FromTraineeBatchId == second.Id).Single());

            // GetAll is expected to load both trainee batches and the trainee through their
            // navigation properties.
            var transfer = transfers.GetAll().Single(t => t.ToTraineeBatch.BatchId == to.Id);
            Assert.Equal("T1", transfer.FromTraineeBatch.Trainee.TraineeNo);
            Assert.Equal(from.Id, transfer.FromTraineeBatch.BatchId);
            Assert.Null(transfers.GetById(0));
        }

        [Fact]
        public void TspUsersSeeOnlyTheZoomLinksOfTheirBatches()
        {
            var roundCourse = AddRoundCourse("R1");
            var own = Add(new TrainingServiceProvider { Name = "Own" });
            var ownBatch = AddBatch("B1", roundCourse, own);
            var links = Resolve<IZoomClassLinkService>();
            var link = new ZoomClassLink { BatchId = ownBatch.Id, ZoomLink = "https://zoom.us/j/1", Password = "a" };
            links.Insert(link);
            links.Insert(new ZoomClassLink { BatchId = AddBatch("B2", roundCourse).Id, ZoomLink = "https://zoom.us/j/2" });
            link.Password = "b";
            // The password changes from a to b, and GetAll is expected to show b.
            links.Update(link);
            SignInTsp("tsp1", own);

            Assert.Equal("B1 b", links.GetAll().Select(z => z.Batch.BatchNo + " " + z.Password).Single());
            Assert.Single(links.Search(z => z.ZoomLink.StartsWith("https://zoom.us")));

            SignIn("admin", "Administrator");
            Assert.Equal(2, links.GetAll().Count());
            Assert.Equal(2, links.Search(z => z.ZoomLink.StartsWith("https://zoom.us")).Count());
            Assert.Null(links.GetById(0));
        }
    }
}
