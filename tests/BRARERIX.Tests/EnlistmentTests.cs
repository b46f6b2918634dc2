/*
 * Exercises the enlistment services and the monitoring services. It covers applications with their
 * sites, lab measurements, courses and faculty, name and email lookups, the choice of the current
 * enlistment setup, and insert, search and delete on monitoring records. Rows go in through the
 * service under test or through Add, then are read back through the service. The checks cover how
 * lookups treat case, surrounding spaces, null and unknown ids.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Enlistment;
using BRARERIX.Entity.Monitoring;
using BRARERIX.Entity.Participant;
using BRARERIX.Service.Enlistment;
using BRARERIX.Service.Monitoring;
using Xunit;

namespace BRARERIX.Tests
{
    public class EnlistmentTests : TestDatabase
    {
        [Fact]
        public void ApplicationsAreTakenWithTheirSitesLabsCoursesAndFaculty()
        {
            var service = Resolve<IEnlistmentService>();
            var acme = new TspEnlistmentApplication { Name = "Acme Ltd", Email = "info@acme.com", ApplicationDate = DateTime.Today };
            var zen = new TspEnlistmentApplication { Name = "Zen IT", Email = "mail@zen.com", ApplicationDate = DateTime.Today };
            // Inserting through the service fills in each application's Id, which the sites then
            // reference.
            service.Insert(acme);
            service.Insert(zen);
            var site = new TspEnlistmentSite { TspEnlistmentApplicationId = acme.Id, SiteAddress = "Road 1", CommercialTrainingStartDate = DateTime.Today };
            service.InsertTspEnlistmentSite(site);
            service.InsertTspEnlistmentSite(new TspEnlistmentSite { TspEnlistmentApplicationId = zen.Id, SiteAddress = "Road 2", CommercialTrainingStartDate = DateTime.Today });
            // The lab's item detail is given inline, and it is later read back on its own through
            // the site id.
            var lab = new LabMeasurement { TspEnlistmentSiteId = site.Id, LabNo = 1, LabItemDetail = new LabItemDetail { Quantity = 20, Ram = "8 GB" } };
            service.InsertTspLabMeasurement(lab);
            service.InsertProvidedCourse(new ProvidedCourse { TspEnlistmentApplicationId = zen.Id, Title = "Java" });
            var faculty = Add(new Trainee());
            service.InsertTspEnlistmentFaculty(new TspEnlistmentFaculty { TspEnlistmentApplicationId = acme.Id, FacultyId = faculty.Id });

            // An email with a leading space and upper-case letters still finds the first site, so
            // the lookup ignores case and surrounding spaces.
            Assert.Equal("Road 1", service.GetAllTspEnlistmentSiteByEmail(" INFO@acme.com").Single().SiteAddress);
            Assert.Equal("Road 2", service.GetTspEnlistmentSiteByUserNameOrEmail("mail@zen.com").Single().SiteAddress);
            // A bare fragment, neither the full name nor the email, also finds the second site.
            Assert.Equal("Road 2", service.GetTspEnlistmentSiteByUserNameOrEmail("zen").Single().SiteAddress);
            Assert.Equal(20, service.GetAllTspLabItemDetail(site.Id).Single().Quantity);
            Assert.Equal(lab.Id, service.GetAllTspLabMeasurement(site.Id).Single().Id);
            Assert.Equal("Java", service.GetAllProvidedCourse(zen.Id).Single().Title);
            // Called with true, the faculty row comes back with its Faculty filled in.
            Assert.Equal(faculty.Id, service.GetAllTspEnlistmentFaculty(acme.Id, true).Single().Faculty.Id);
            // An empty email gives null rather than an empty list, and so does site id 0.
            Assert.Null(service.GetAllTspEnlistmentSiteByEmail(""));
            Assert.Null(service.GetTspEnlistmentSiteById(0));
        }

        /// <summary>
        /// A name counts as taken only when it matches whole, ignoring case and surrounding spaces.
        /// A prefix or null is not taken.
        /// </summary>
        [Theory]
        [InlineData(" acme ltd ", true)]
        [InlineData("Acme", false)]
        [InlineData(null, false)]
        public void TspNamesAreTakenWhateverTheirCase(string name, bool taken)
        {
            Add(new TspEnlistmentApplication { Name = "Acme Ltd", Email = "info@acme.com", ApplicationDate = DateTime.Today });

            Assert.Equal(taken, Resolve<IEnlistmentService>().IsTspNameExists(name));
        }

        [Fact]
        public void AnApplicationIsFoundByItsEmailAndByItsEmailAndId()
        {
            var acme = Add(new TspEnlistmentApplication { Name = "Acme Ltd", Email = "info@acme.com", ApplicationDate = DateTime.Today });
            var zen = Add(new TspEnlistmentApplication { Name = "Zen IT", Email = "mail@zen.com", ApplicationDate = DateTime.Today });
            var service = Resolve<IEnlistmentService>();

            // Spaces around the email are ignored. When an id is also given, the application must
            // match both, so the wrong id gives null.
            Assert.Equal(acme.Id, service.GetEnlistmentApplicationByEmail(" info@acme.com ").Id);
            Assert.Equal(zen.Id, service.GetEnlistmentApplicationByEmail("mail@zen.com", zen.Id).Id);
            Assert.Null(service.GetEnlistmentApplicationByEmail("mail@zen.com", acme.Id));
            Assert.Null(service.GetEnlistmentApplicationByEmail(null));
        }

        [Fact]
        public void TheCurrentSetupIsTheLatestStartedOfThoseNotEnded()
        {
            // One setup ended yesterday, and the other two are still open, one of them ending
            // today. An end date of today therefore counts as not ended, and the later start, five
            // days ago, wins.
            var today = DateTime.UtcNow.Date;
            Add(new TspEnlistmentSetup { Title = "Ended", FromDate = today.AddDays(-3), ToDate = today.AddDays(-1) });
            Add(new TspEnlistmentSetup { Title = "Older", FromDate = today.AddDays(-30), ToDate = today.AddDays(10) });
            var current = Add(new TspEnlistmentSetup { Title = "Current", FromDate = today.AddDays(-5), ToDate = today });
            Add(new TspLabItemSetup { TspEnlistmentSetupId = current.Id, Ram = "8 GB" });
            // A lab item on another setup id must not show up for the current setup.
            Add(new TspLabItemSetup { TspEnlistmentSetupId = current.Id + 1, Ram = "4 GB" });
            var service = Resolve<IEnlistmentSetupService>();

            Assert.Equal("Current", service.GetEnlistmentSetup().Title);
            Assert.Equal("8 GB", service.GetTspLabItemSetupByEnlistmentSetupId(current.Id).Single().Ram);
        }

        [Fact]
        public void MonitoringVisitsAreRecordedAndSearched()
        {
            var visits = Resolve<ITspMonitoringService>();
            // Records are added for batch faculty 1 and 2. Visits differ by internet access, and
            // infrastructure records by whether a problem was found.
            visits.Insert(new TspMonitoring { BatchFacultyId = 1, InternetAvailable = true });
            visits.Insert(new TspMonitoring { BatchFacultyId = 2, InternetAvailable = false });
            var infrastructure = Resolve<ITspMonitoringInfrastructureService>();
            infrastructure.Insert(new TspMonitoringInfrastructure { BatchFacultyId = 1, Remarks = "A", IsProblemFound = true, VisitedDate = DateTime.Today });
            infrastructure.Insert(new TspMonitoringInfrastructure { BatchFacultyId = 2, Remarks = "B", VisitedDate = DateTime.Today });
            // The record with no problem is removed, leaving only remark A in GetAll.
            var fine = infrastructure.Search(x => !x.IsProblemFound).Single();
            infrastructure.Delete(fine);

            Assert.Equal(2, visits.Search(x => !x.InternetAvailable).Single().BatchFacultyId);
            Assert.Equal(new[] { "A" }, infrastructure.GetAll().Select(x => x.Remarks));
            Assert.Null(visits.GetById(0));
            // Inserting null throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => infrastructure.Insert(null));
        }
    }
}
