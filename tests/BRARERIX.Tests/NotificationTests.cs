/*
 * Tests the retained-invoice alerts of the attendance service, which queue EmailLog rows grouped
 * by training service provider. Each retention is a batch with an alert date and a closure date
 * set as day offsets from today, and an InvoiceStatus with IsRetainment marks its invoice as
 * raised. RetainedInvoiceAlert and then RetainedInvoiceClosureAlert are run, and the queued rows
 * are read back in id order.
 */
using System;
using System.Linq;
using BioAttendanceService;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Transaction.Invoice;
using Xunit;

namespace BRARERIX.Tests
{
    /// <summary>
    /// The retained-invoice alerts of the attendance service (Notification), as the ServiceHost creates it.
    /// </summary>
    public class NotificationTests : TestDatabase
    {
        /// <summary>
        /// Offsets are counted from the current date in Bangladesh Standard Time, which near
        /// midnight UTC can differ from the UTC date.
        /// </summary>
        private static readonly DateTime Today = TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("Bangladesh Standard Time")).Date;

        private static int AddTsp(string name, string managerEmail = null)
        {
            var tsp = Add(new TrainingServiceProvider { Name = name, BusinessEmail = "biz@" + name, TechnicalEmail = "tech@" + name });
            if (managerEmail != null)
                Add(new TspManager { TrainingServiceProviderId = tsp.Id, Trainee = new Trainee { Name = "Manager", Email = managerEmail } });
            return tsp.Id;
        }

        private static void AddRetention(int tspId, string batchNo, int? alertDays, int? closureDays, bool raised = false)
        {
            var batch = Add(new Batch { BatchNo = batchNo, TrainingServiceProviderId = tspId, BatchStartDate = Today.AddMonths(-6) });
            Add(new BatchRetaintionInvoice
            {
                BatchId = batch.Id,
                RetaintionInvoiceAlertDate = alertDays.HasValue ? Today.AddDays(alertDays.Value) : (DateTime?)null,
                RetaintionInvoiceClosureDate = closureDays.HasValue ? Today.AddDays(closureDays.Value) : (DateTime?)null
            });
            if (raised)
                Add(new InvoiceStatus { BatchId = batch.Id, IsRetainment = true, RaisedDate = Today });
        }

        private static EmailLog[] Queued()
        {
            using (var context = NewContext())
                return context.Set<EmailLog>().OrderBy(x => x.Id).ToArray();
        }

        [Fact]
        public void AlertsQueueOneMailPerTspForItsDueAndClosingRetentions()
        {
            var first = AddTsp("one.example", "manager@one.example");
            var second = AddTsp("two.example");
            // For the due mail, B2 (today) and B1 (ten days ago) qualify; B3 lies five days ahead,
            // B4 already has a raised retainment, and B5, B6 and B7, which all have closure dates,
            // are left out.
            AddRetention(first, "B2", 0, null);
            AddRetention(first, "B1", -10, null);
            AddRetention(first, "B3", 5, null);
            AddRetention(first, "B4", -10, null, raised: true);
            AddRetention(second, "B5", -30, 3);
            AddRetention(second, "B6", -30, -1);
            AddRetention(first, "B7", -30, 0);

            Assert.True(new Notification().RetainedInvoiceAlert());
            var due = Queued();
            // The batches in one mail are listed by batch number, B1 before B2, although B2 was
            // added first.
            Assert.Equal(new[] { "Retained invoice due: batch B1, B2" }, due.Select(x => x.Subject));
            // The first provider's recipients are its business email and its manager's email,
            // joined by a comma.
            Assert.Equal("biz@one.example,manager@one.example", due[0].ToAddress);

            Assert.True(new Notification().RetainedInvoiceClosureAlert());
            var closing = Queued().Skip(1).ToArray();
            // Closure mails come one per batch: B5 closes in three days and B7 today, while B6
            // closed yesterday and is left out. Their order is not checked, so the subjects are
            // sorted before comparing.
            Assert.Equal(new[] { "Retention closure: batch B7", "Retention closure: batch B5" }, closing.Select(x => x.Subject).OrderByDescending(s => s));
            // The second provider has no manager, and the mail goes to its business and technical
            // emails.
            Assert.Equal("biz@two.example,tech@two.example", closing.Single(x => x.Subject.EndsWith("B5")).ToAddress);
            Assert.Contains("Batch B5: " + Today.AddDays(3).ToString("dd/MM/yyyy"), closing.Single(x => x.Subject.EndsWith("B5")).MailBody);
        }

        [Fact]
        public void AlertFailsAndQueuesNothingWhenATspIsMissing()
        {
            AddRetention(AddTsp("one.example"), "B1", -1, null);
            // No provider has id 99, so the alert returns false and the whole run queues nothing,
            // not even a mail for B1.
            AddRetention(99, "B2", -1, null);

            Assert.False(new Notification().RetainedInvoiceAlert());
            Assert.Empty(Queued());
        }
    }
}
