/*
 * Registers three employers through the employer service and checks its lookups by email, name and
 * predicate, deletion, and paging sorted by company name. Lookups that miss return an empty
 * employer rather than null, and the page total counts every employer.
 */
using System.Linq;
using BRARERIX.Entity.Participant;
using BRARERIX.Service.Participant;
using Xunit;

namespace BRARERIX.Tests
{
    public class EmployerTests : TestDatabase
    {
        /// <summary>
        /// Inserts the employers out of alphabetical order, so the paging test shows the sort by
        /// name.
        /// </summary>
        private IEmployerService Register()
        {
            var service = Resolve<IEmployerService>();
            foreach (var name in new[] { "Gamma", "Alpha", "Beta" })
                service.Insert(new Organization { CompanyName = name, Email = name.ToLower() + "@example.com" });
            return service;
        }

        [Fact]
        public void EmployersAreRegisteredAndFoundByEmailAndName()
        {
            var service = Register();

            var beta = service.GetByEmail("beta@example.com");
            Assert.Equal("Beta", beta.CompanyName);
            Assert.Equal(beta.Id, service.GetByOrganizationName("Beta").Id);
            Assert.Equal("gamma@example.com", service.Search(x => x.CompanyName.StartsWith("G")).Single().Email);
            // A missing email or name gives back an employer with Id 0 or a null name, not null.
            // GetById(0) gives null.
            Assert.Equal(0, service.GetByEmail("none@example.com").Id);
            Assert.Null(service.GetByOrganizationName("None").CompanyName);
            Assert.Null(service.GetById(0));
            // After Delete, the email lookup falls back to the empty employer.
            service.Delete(beta);
            Assert.Equal(0, service.GetByEmail("beta@example.com").Id);
        }

        /// <summary>
        /// Page size 0 returns every employer, and TotalItemCount stays 3 whichever page is asked
        /// for.
        /// </summary>
        [Theory]
        [InlineData(1, 2, "Alpha,Beta")]
        [InlineData(2, 2, "Gamma")]
        [InlineData(1, 0, "Alpha,Beta,Gamma")]
        public void EmployersArePagedByName(int pageNo, int pageSize, string names)
        {
            var page = Register().Search(pageNo, pageSize);

            Assert.Equal(names, string.Join(",", page.Select(x => x.CompanyName)));
            Assert.Equal(3, page.TotalItemCount);
        }
    }
}
