/*
 * Manages rounds through one repository and caches the full round list under a single key. GetAll
 * loads and stores the list on first use, and Insert, Update and Delete clear the key after their
 * repository call so the next GetAll reloads. GetById reads the repository directly.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using System.Linq;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public class RoundService : IRoundService
    {
        #region Fields

        private const string All_ROUND_KEY = "brarerix.all.round";

        IRepository<Round> roundRepository;
        private readonly ICacheManager _cacheManager;

        #endregion

        public RoundService(IRepository<Round> roundRepository, ICacheManager cacheManager)
        {
            this.roundRepository = roundRepository;

            _cacheManager = cacheManager;
        }
        #region Round

        public List<Round> GetAll()
        {
            //caching
            return _cacheManager.Get(All_ROUND_KEY, () =>
                {
                    return roundRepository.GetAll().ToList();
                });
        }

        public Round GetById(int id)
        {
            // Id 0 returns null without a repository call; other ids, including negative ones, are
            // looked up.
            if (id == 0)
                return null;
            //return
            return roundRepository.GetById(id);
        }

        public void Insert(Round model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("Round");
            //insert
            roundRepository.Insert(model);
            //cache
            _cacheManager.RemoveByPattern(All_ROUND_KEY);
        }

        public void Update(Round model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Round");
            //Update
            roundRepository.Update(model);
            //cache

            _cacheManager.RemoveByPattern(All_ROUND_KEY);

        }

        public void Delete(Round model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Round");
            //delete 
            roundRepository.Delete(model);
            //cache 
            _cacheManager.RemoveByPattern(All_ROUND_KEY);
        }
        #endregion
    }
}
