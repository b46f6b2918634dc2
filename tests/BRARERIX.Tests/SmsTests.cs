/*
 * Checks that a sent SMS reaches a local gateway and its outcome is stored, and that recording a
 * withdrawal texts the trainee. Each send happens inside the gateway's using block, where every
 * received message becomes one line of sms.jsonl. Stored rows are then read through a fresh
 * context, ordered by Id.
 */
using System;
using System.IO;
using System.Linq;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Participant;
using BRARERIX.Service.ExternalService;
using BRARERIX.Service.Transaction;
using Xunit;

namespace BRARERIX.Tests
{
    public class SmsTests : TestDatabase
    {
        [Fact]
        public void SentSmsReachesTheGatewayAndKeepsItsAnswer()
        {
            var sms = Resolve<ISmsService>();
            // The ampersand is expected to arrive unchanged in the Msg field of the gateway's
            // first line.
            var hello = new SmsTransaction { SendFrom = "CENTRE", SendTo = 8801712345678, InMsgID = "11", Message = "Class at 9 & lab at 2", CreatedDate = DateTime.UtcNow };
            // An empty text is expected to end as Failed with StatusCode 0, yet still get a
            // sentDate.
            var empty = new SmsTransaction { SendFrom = "CENTRE", SendTo = 8801812345678, InMsgID = "12", Message = "", CreatedDate = DateTime.UtcNow };
            sms.Insert(hello);
            sms.Insert(empty);

            using (var gateway = LocalServer.SmsGateway())
            {
                sms.SentSMS(hello);
                sms.SentSMS(empty);
                var received = File.ReadAllLines(Path.Combine(gateway.Folder, "sms.jsonl"));
                Assert.Contains("\"Msg\": \"Class at 9 & lab at 2\"", received[0]);
            }

            using (var context = NewContext())
            {
                var stored = context.Set<SmsTransaction>().OrderBy(x => x.Id).ToList();
                // Sent pairs with StatusCode 1 and Failed with 0, in the order the messages were
                // inserted.
                Assert.Equal(new[] { "Sent", "Failed" }, stored.Select(x => x.Status));
                Assert.Equal(new byte?[] { 1, 0 }, stored.Select(x => x.StatusCode));
                Assert.All(stored, x => Assert.NotNull(x.sentDate));
            }
            // The lookup by SendTo finds only the empty message's row, as the two numbers differ.
            Assert.Equal("12", sms.GetByMobileNo(8801812345678).Single().InMsgID);
        }
        [Fact]
        public void AWithdrawalTellsTheTraineeBySmsWhetherWithheldOrWithdrawn()
        {
            var batch = Enrolments.Batch(Enrolments.Round("R1"), Enrolments.Course("C1"), "B1");
            // The two mobile numbers come in different forms, and both are expected stored as
            // 13-digit numbers starting 880: 01712345678 becomes 8801712345678 and the plus sign
            // is dropped.
            var first = Add(new TraineeBatch { BatchId = batch.Id, Trainee = new Trainee { TraineeNo = "1001", Name = "Rahim", MobilNo = "01712345678" } });
            var second = Add(new TraineeBatch { BatchId = batch.Id, Trainee = new Trainee { TraineeNo = "1002", Name = "Karim", MobilNo = "+8801812345678" } });
            var withdrawals = Resolve<ITraineeWithdrawlService>();

            using (var gateway = LocalServer.SmsGateway())
            {
                // Cause 6 is expected to give a Withheld text and cause 1 a Withdrawn one, with
                // the date written day first, so 1 March 2026 reads 01/03/2026.
                withdrawals.Insert(new TraineeWithdrawl { TraineeBatchId = first.Id, WithDrawlCause = 6, WithDrawlDate = new DateTime(2026, 3, 1), Note = "Due to Illness" });
                withdrawals.Insert(new TraineeWithdrawl { TraineeBatchId = second.Id, WithDrawlCause = 1, WithDrawlDate = new DateTime(2026, 3, 2), Note = "absence" });
                // Each insert sends one SMS while the gateway runs, hence two lines.
                Assert.Equal(2, File.ReadAllLines(Path.Combine(gateway.Folder, "sms.jsonl")).Length);
            }

            using (var context = NewContext())
            {
                var sent = context.Set<SmsTransaction>().OrderBy(x => x.Id).ToList();
                Assert.Equal(new long[] { 8801712345678, 8801812345678 }, sent.Select(x => x.SendTo));
                Assert.Equal("Trainee Id: 1001 and Name : Rahim. Withheld on 01/03/2026 due to  illness.", sent[0].Message);
                Assert.Contains("Withdrawn on 02/03/2026", sent[1].Message);
                Assert.All(sent, x => Assert.Equal("Sent", x.Status));
            }
        }
    }
}
