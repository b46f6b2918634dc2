/*
 * Tests that divisions and districts are listed separately, and the insert, lookup and delete
 * calls of the application paths service.
 */
using System.Linq;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.Common;
using BRARERIX.Service.ApplicationSetup;
using BRARERIX.Service.Common;
using Xunit;

namespace BRARERIX.Tests
{
    public class GeoLocationTests : TestDatabase
    {
        [Fact]
        public void DivisionsAndDistrictsAreListedEachUnderItsOwnKey()
        {
            Add(new Division());
            Add(new Division());
            for (var i = 0; i < 3; i++)
                Add(new District());
            var service = Resolve<IGeoLocationService>();

            Assert.Equal(2, service.GetAllDivision().Count);
            Assert.Equal(3, service.GetAllDistrict().Count);
            // Asking for divisions again after the districts still gives 2, so the two lists do
            // not mix.
            Assert.Equal(2, service.GetAllDivision().Count);
        }

        [Fact]
        public void ApplicationPathsAreStoredAndLookedUp()
        {
            var service = Resolve<IApplicationPathsService>();
            var first = new ApplicationPaths();
            service.Insert(first);
            service.Insert(new ApplicationPaths());

            Assert.Equal(2, service.GetAll().Count);
            Assert.Equal(first.Id, service.GetById(first.Id).Id);
            // Id 0 matches no row, and GetById is expected to return null instead of throwing.
            Assert.Null(service.GetById(0));
            service.Delete(first);
            // After the delete only the second path is left.
            Assert.Single(service.GetAll());
        }
    }
}
