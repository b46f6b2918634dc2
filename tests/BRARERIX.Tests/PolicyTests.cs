/*
 * Records policy decisions through IPolicyService and links an amendment to the first decision by
 * ParentDecision. It then updates the original's remarks and checks search by tag, a re-resolved
 * service's view of the update, deletion and the lookup of id 0.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Policy;
using BRARERIX.Service.Policy;
using Xunit;

namespace BRARERIX.Tests
{
    public class PolicyTests : TestDatabase
    {
        [Fact]
        public void DecisionsAreRecordedAmendedAndFoundByTag()
        {
            var service = Resolve<IPolicyService>();
            var intake = new PolicyDecision { Subject = "Intake", Decision = "Age limit 30", Tag = "intake", MeetingDate = new DateTime(2020, 5, 1), DateCreated = DateTime.Now };
            service.Insert(intake);
            service.Insert(new PolicyDecision { Subject = "Invoice", Decision = "Pay monthly", Tag = "invoice", MeetingDate = new DateTime(2020, 5, 1), DateCreated = DateTime.Now });
            // intake.Id is read after the first Insert, so the amendment relies on Insert having
            // filled in the new id.
            service.Insert(new PolicyDecision { Subject = "Intake", Decision = "Age limit 32", Tag = "intake", ParentDecision = intake.Id, MeetingDate = new DateTime(2021, 1, 1), DateCreated = DateTime.Now });
            intake.Remarks = "Superseded";
            service.Update(intake);

            Assert.Equal(new[] { "Age limit 30", "Age limit 32" }, service.Search(x => x.Tag == "intake").OrderBy(x => x.MeetingDate).Select(x => x.Decision));
            // A separately resolved service reads the remarks, which shows the update reached the
            // database and not only the object in memory.
            Assert.Equal("Superseded", Resolve<IPolicyService>().GetById(intake.Id).Remarks);
            service.Delete(service.Search(x => x.Tag == "invoice").Single());
            Assert.Equal(2, service.GetAll().Count());
            Assert.Null(service.GetById(0));
        }
    }
}
