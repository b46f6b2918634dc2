/*
 * Returns the full division and district lists from their repositories, passing each table read as
 * a factory to the cache manager under its own fixed key.
 */
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.Common;

namespace BRARERIX.Service.Common
{
    public class GeoLocationService : IGeoLocationService
    {
        private readonly IRepository<Division> _divisionRepository;
        private readonly IRepository<District> _districtRepository;
        private ICacheManager _cacheManager;
        /// <summary>
        /// The two keys must differ, since both methods share one cache manager and one key would
        /// hand one method the other's list.
        /// </summary>
        private const string All_GEO_DIVISION_KEY = "brarerix.all.geo.division";
        private const string All_GEO_DISTRICT_KEY = "brarerix.all.geo.district";
        public GeoLocationService(IRepository<Division> divisionRepository, IRepository<District> districtRepository, ICacheManager cacheManager)
        {
            _districtRepository = districtRepository;
            _divisionRepository = divisionRepository;
            _cacheManager = cacheManager;
        }

        public List<Division> GetAllDivision()
        {
            var query = _divisionRepository.Table;
            // The table is read only if the cache manager calls this lambda, because ToList inside
            // it is what runs the query.
            return _cacheManager.Get(All_GEO_DIVISION_KEY, () =>
            {
                return query.ToList();
            });
        }

        public List<District> GetAllDistrict()
        {
            var query = _districtRepository.Table;
            return _cacheManager.Get(All_GEO_DISTRICT_KEY, () =>
            {
                return query.ToList();
            });
        }
    }
}
