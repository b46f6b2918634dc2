/*
 * Supplies the enlistment setup that is currently open and the lab item setups tied to a given
 * setup. The setup query is obtained through the cache manager under one fixed key, then filtered
 * by today's UTC date on every call.
 */
using System;
using System.Linq;

using BRARERIX.Entity.Enlistment;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;


namespace BRARERIX.Service.Enlistment
{
    public class EnlistmentSetupService : BRARERIX.Data.RepositoryService<TspEnlistmentSetup>, IEnlistmentSetupService
    {
        #region cache keys
        ICacheManager _cacheManager;
        const string All_EnlistmentSetup_All_KEY = "brarerix.all.enlistmentsetup";

        readonly BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspLabItemSetup> _tspLabItemSetupRepository;

        #endregion
        public EnlistmentSetupService(BRARERIX.Data.IDbContext dbContext, ICacheManager cacheManager, BRARERIX.Entity.IRepository<BRARERIX.Entity.Enlistment.TspLabItemSetup> tspLabItemSetupRepository)
            : base(dbContext)
        {
            _cacheManager = cacheManager;
            _tspLabItemSetupRepository = tspLabItemSetupRepository;
        }

        public virtual TspEnlistmentSetup GetEnlistmentSetup()
        {
            var query = _cacheManager.Get(All_EnlistmentSetup_All_KEY, () =>
            {
                return Table;
            });

            // Keeps setups whose ToDate is today or later and picks the one with the latest
            // FromDate. For example, a setup that ended yesterday is skipped, and of two setups
            // running into next month the one that started most recently wins. FromDate is not
            // compared with today, so a setup that has not started yet can be returned. The result
            // is null when none qualifies.
            var today = DateTime.UtcNow.Date;
            return query.Where(x => x.ToDate >= today).OrderByDescending(x => x.FromDate).Take(1).FirstOrDefault();
        }

        public IQueryable<TspLabItemSetup> GetTspLabItemSetupByEnlistmentSetupId(int tspEnlistmentSetupId)
        {
            return _tspLabItemSetupRepository.Table.Where(x => x.TspEnlistmentSetupId == tspEnlistmentSetupId);
        }
    }
}
