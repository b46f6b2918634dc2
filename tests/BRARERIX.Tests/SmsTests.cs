using System;
using System.IO;
using System.Linq;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.ExternalService;
using Xunit;

namespace BRARERIX.Tests
{
    public class SmsTests : TestDatabase
    {
        [Fact]
        public void SentSmsReachesTheGatewayAndKeepsItsAnswer()
        {
            var sms = Resolve<ISmsService>();
            var hello = new SmsTransaction { SendFrom = "CENTRE", SendTo = 8801712345678, InMsgID = "11", Message = "Class at 9 & lab at 2", CreatedDate = DateTime.UtcNow };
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
                Assert.Equal(new[] { "Sent", "Failed" }, stored.Select(x => x.Status));
                Assert.Equal(new byte?[] { 1, 0 }, stored.Select(x => x.StatusCode));
                Assert.All(stored, x => Assert.NotNull(x.sentDate));
            }
            Assert.Equal("12", sms.GetByMobileNo(8801812345678).Single().InMsgID);
        }
    }
}
