/*
 * Manages round courses, the modules linked to them, and computer fundamentals course details
 * through three repositories. Only the round course list is cached. GetAll fills the cache under
 * one key with Course, Round and TraineeCvTemplate loaded, and the round course Insert, Update and
 * Delete clear that key afterwards. The module link and course detail methods read and write their
 * repositories directly and leave the cache alone.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public class RoundCourseService : IRoundCourseService
    {
        #region Fields

        /// <summary>
        /// Cache key for the round course list; GetAll reads it, and only the three round course
        /// write methods clear it.
        /// </summary>
        private const string All_ROUNDCOURSE_KEY = "brarerix.all.roundCourse";

        IRepository<RoundCourse> roundCourseRepository;
        IRepository<RoundCourseModule> roundCourseModuleRepository;
      IRepository<ComputerFundamentalsCourseDetail> computerFundamentalsCourseDetailRepository;
        private readonly ICacheManager _cacheManager;

        #endregion

        public RoundCourseService(IRepository<RoundCourse> roundCourseRepository,
                      IRepository<RoundCourseModule> roundCourseModuleRepository,
            IRepository<ComputerFundamentalsCourseDetail> computerFundamentalsCourseDetailRepository, ICacheManager cacheManager)
        {
            this.roundCourseRepository = roundCourseRepository;
            this.roundCourseModuleRepository = roundCourseModuleRepository;
            this.computerFundamentalsCourseDetailRepository = computerFundamentalsCourseDetailRepository;

            _cacheManager = cacheManager;
        }
        #region RoundCourse

        public List<RoundCourse> GetAll()
        {
            //caching
            return _cacheManager.Get(All_ROUNDCOURSE_KEY, () =>
                {
                    // The includes run inside the cache factory, so the cached list already
                    // carries Course, Round and TraineeCvTemplate. The factory runs only when the
                    // key is missing.
                    return roundCourseRepository.Table.Include(x => x.TraineeCvTemplate).Include(x => x.Course).Include(x => x.Round).ToList();
                });
        }

        public RoundCourse GetById(int id)
        {
            // Id 0 returns null; otherwise this reads the repository and does not use the cached
            // list.
            if (id == 0)
                return null;
            //return
            return roundCourseRepository.GetById(id);
        }

        public void Insert(RoundCourse model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("RondCourse");
            //insert
            roundCourseRepository.Insert(model);
            //cache
            _cacheManager.RemoveByPattern(All_ROUNDCOURSE_KEY);
        }

        public void Update(RoundCourse model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourse");
            //Update
            roundCourseRepository.Update(model);
            //cache
            _cacheManager.RemoveByPattern(All_ROUNDCOURSE_KEY);

        }

        public void Delete(RoundCourse model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourse");
            //delete 
            roundCourseRepository.Delete(model);

            //cache
            _cacheManager.RemoveByPattern(All_ROUNDCOURSE_KEY);
        }

        public IQueryable<RoundCourse> Search(Expression<Func<RoundCourse, bool>> predicate)
        {
            // Filters the table with no includes and no caching, and returns a deferred query that
            // runs when the caller enumerates it.
            return roundCourseRepository.Table.Where(predicate);
        }
        #endregion
        #region RoundCourseModule
        public IQueryable<RoundCourseModule> GetAllRoundCourseMoudle()
        {
            // Loads each link's RoundCourse with its Course, plus its Module, and returns the
            // query unrun so callers can filter further.
            return roundCourseModuleRepository.Table.Include(x => x.RoundCourse).Include(x => x.RoundCourse.Course).Include(x => x.Module);
        }

        public RoundCourseModule GetByIdRoundCourseMoudle(int id)
        {
            if (id == 0)
                return null;
            //return
            return roundCourseModuleRepository.GetById(id);
        }

        /// <summary>
        /// Writes to round course modules leave the round course cache untouched.
        /// </summary>
        public void InsertRoundCourseMoudle(RoundCourseModule model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("RoundCourseModule");
            //insert
            roundCourseModuleRepository.Insert(model);

        }

        public void UpdateRoundCourseMoudle(RoundCourseModule model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourseModule");

            //Update
            roundCourseModuleRepository.Update(model);

        }

        public void DeleteRoundCourseMoudle(RoundCourseModule model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourseModule");

            //delete 
            roundCourseModuleRepository.Delete(model);
        }

        #endregion

        #region ComputerFundamentalsCourseDetail

        public IQueryable<ComputerFundamentalsCourseDetail> ComputerFundamentalsCourseDetailGetAll()
        {
            // Returns the repository query unchanged, with no includes or caching.
            return computerFundamentalsCourseDetailRepository.GetAll();
        }

        public ComputerFundamentalsCourseDetail ComputerFundamentalsCourseDetailGetById(int id)
        {
            // Same rule as the other lookups: id 0 returns null with no repository call.
            if (id == 0)
                return null;
            //return
            return computerFundamentalsCourseDetailRepository.GetById(id);
        }

        public void ComputerFundamentalsCourseDetailInsert(ComputerFundamentalsCourseDetail model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("RondCourse");
            //insert
            computerFundamentalsCourseDetailRepository.Insert(model);
          
        }

        public void ComputerFundamentalsCourseDetailUpdate(ComputerFundamentalsCourseDetail model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourse");
            //Update
            computerFundamentalsCourseDetailRepository.Update(model);
         }

        public void ComputerFundamentalsCourseDetailDelete(ComputerFundamentalsCourseDetail model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("RoundCourse");
            //delete 
            computerFundamentalsCourseDetailRepository.Delete(model);

          }
        #endregion
    }
}
