/*
 * Exercises the mail queue: EmailLog rows are added unsent, the mail service sends them to an SMTP
 * server started for the test, and the rows are read back in a new context to check their viewed,
 * sent and failure fields. The retry test runs once with no server listening, so every send fails,
 * then again with the server up.
 */
using System;
using System.IO;
using System.Linq;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.Mail;
using Xunit;

namespace BRARERIX.Tests
{
    public class MailTests : TestDatabase
    {
        private static EmailLog Queue(string to, string subject)
        {
            return Add(new EmailLog { FromAddress = "office@training.example", ToAddress = to, Subject = subject, MailBody = "<p>" + subject + "</p>", CreateDate = DateTime.UtcNow });
        }

        [Fact]
        public void QueuedMailsAreSentAndMarkedAndABadAddressIsLeftForTheRetry()
        {
            // One row has two comma-separated recipients, and the delivered mail is expected to
            // list both in its To header.
            Queue("tsp@training.example,pm@training.example", "Invoice raised");
            Queue("trainee@training.example", "Result published");
            var bad = Queue("not an address", "Never sent");
            var mail = Resolve<IMailService>();

            using (var smtp = LocalServer.Smtp())
            {
                mail.SendMail();

                // Each delivered mail is one file in the Maildir's new folder, so two files mean
                // the row with the bad address delivered nothing.
                var received = Directory.GetFiles(Path.Combine(smtp.Folder, "mail", "new")).Select(File.ReadAllText).ToList();
                Assert.Equal(2, received.Count);
                var invoice = received.Single(m => m.Contains("Subject: Invoice raised"));
                Assert.Contains("To: tsp@training.example, pm@training.example", invoice);
                Assert.Contains("Invoice raised</p>", invoice);
            }

            // A new context reads the rows as stored rather than the instances tracked when they
            // were added.
            using (var context = NewContext())
            {
                var logs = context.Set<EmailLog>().OrderBy(x => x.Id).ToList();
                Assert.All(logs, x => Assert.True(x.Viewed && x.SentDate.HasValue));
                // All three rows are marked viewed with a sent date, but only the third, the bad
                // address, is flagged as not sent and keeps an error text.
                Assert.Equal(new[] { false, false, true }, logs.Select(x => x.SentNotSuccess));
                Assert.False(string.IsNullOrEmpty(logs.Single(x => x.Id == bad.Id).ErrorLog));
            }
        }

        [Fact]
        public void TheRetrySendsFailedMailsOnceTheServerAnswers()
        {
            // Both rows start as viewed and failed with an error text, the state the retry works
            // on.
            var failed = Add(new EmailLog { FromAddress = "office@training.example", ToAddress = "tsp@training.example", Subject = "Retry", MailBody = "b", CreateDate = DateTime.UtcNow, Viewed = true, SentNotSuccess = true, ErrorLog = "Failure sending mail." });
            var bad = Add(new EmailLog { FromAddress = "office@training.example", ToAddress = "not an address", Subject = "Bad", MailBody = "b", CreateDate = DateTime.UtcNow, Viewed = true, SentNotSuccess = true, ErrorLog = "Failure sending mail." });
            var mail = Resolve<IMailService>();

            // No SMTP server is listening yet, so the valid row stays failed and the bad one keeps
            // its error.
            mail.SendErrorMail();
            using (var context = NewContext())
            {
                Assert.True(context.Set<EmailLog>().Find(failed.Id).SentNotSuccess);
                Assert.False(string.IsNullOrEmpty(context.Set<EmailLog>().Find(bad.Id).ErrorLog));
            }

            using (var smtp = LocalServer.Smtp())
            {
                Resolve<IMailService>().SendErrorMail();
                // Only the row with a valid address reaches the server; the bad address fails
                // again and delivers nothing.
                Assert.Single(Directory.GetFiles(Path.Combine(smtp.Folder, "mail", "new")));
            }
            using (var context = NewContext())
            {
                var row = context.Set<EmailLog>().Find(failed.Id);
                Assert.False(row.SentNotSuccess);
                Assert.Null(row.ErrorLog);
            }
        }
    }
}
