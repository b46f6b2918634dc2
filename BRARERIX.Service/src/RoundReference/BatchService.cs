/*
 * Serves batch records to the rest of the application from a cached, eagerly loaded list of
 * non-deleted batches and narrows them by the current web user's role. Reads load the list once
 * per cache key through the cache manager; every insert, update or delete then clears both batch
 * keys so that the next read reloads from the repository. Users in the "TSP" role see only batches
 * whose provider is linked to their account through non-deleted user/provider links. The
 * closing-date queries build on the cached list and add round, course, provider and end-date
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PagedList;
using BRARERIX.Entity;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Caching;

namespace BRARERIX.Service.RoundReference
{
    public partial class BatchService : IBatchService
    {
        private IRepository<Batch> batchRepository;
        private IRepository<TrainingServiceProvider> trainingServiceProviderRepository;
        private MvcMembership.IUserService userService;
        private ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService;
        private IRepository<Entity.Schedule.ClassSchedule> classScheduleRepository;
        private IRepository<RoundCourse> roundCourseRepository;
        private IRepository<Course> courseRepository;
        /// <summary>
        /// Shared by all reads and writes; the two batch keys below are the only entries this class
        /// fills or clears.
        /// </summary>
        private ICacheManager _cacheManager;

        public BatchService(IRepository<Batch> batchRepository, IRepository<TrainingServiceProvider> trainingServiceProviderRepository, MvcMembership.IUserService userService, ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService, IRepository<Entity.Schedule.ClassSchedule> classScheduleRepository, IRepository<RoundCourse> roundCourseRepository, IRepository<Course> courseRepository, ICacheManager cacheManager)
        {
            this.batchRepository = batchRepository;
            this.trainingServiceProviderRepository = trainingServiceProviderRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
            this.classScheduleRepository = classScheduleRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.courseRepository = courseRepository;
            _cacheManager = cacheManager;
        }
        /// <summary>
        /// Both keys are filled by loaders that include the same navigation graph; writes clear
        /// both so neither serves stale data.
        /// </summary>
        const string All_BATCH_PRELOADED_KEY = "brarerix.all.batch.preloaded";
        const string All_BATCH_KEY = "brarerix.all.batch";
        /// <summary>
        /// Returns the cached batch list, scoped to the caller's linked providers when the caller
        /// is an authenticated "TSP" user; anonymous and other users get the whole list.
        /// </summary>
        public IQueryable<Batch> GetAll(bool include = true)
        {
            var key = include ? All_BATCH_PRELOADED_KEY : All_BATCH_KEY;

            List<Batch> batches = _cacheManager.Get(key, () =>
            {
                return batchRepository.Table.Include(x => x.RoundCourse)
                .Include(x => x.RoundCourse.Round)
                .Include(x => x.RoundCourse.TraineeCvTemplate)
                .Include(x => x.RoundCourse.Course)
                .Include(x => x.TrainingServiceProvider)
                .Where(b => !b.Deleted).ToList();
            });

            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
            {
                if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
                {
                    // Index 0 below requires this lookup to return at least one user for the
                    // signed-in name.
                    var userList = userService.FindByUserName(
                                        System.Web.HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    // Collects the provider ids from live, non-deleted links for this user; a user
                    // with several links sees batches of all of them.
                    var tspIds = from utsp in userTrainingServiceProviderService.GetAll()
                                 where utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey
                                 select utsp.TrainingServiceProviderId;

                    return from b in batches.AsQueryable()
                           where !b.Deleted && tspIds.Contains(b.TrainingServiceProviderId)
                           select b;
                }
                else
                {
                    return batches.AsQueryable();
                }

            }

            return batches.AsQueryable();
        }

        /// <summary>
        /// Same cached list as GetAll, but with no role scoping, so callers here see batches of
        /// every provider.
        /// </summary>
        public IQueryable<Batch> GetAllWithoutLogin(bool Include = false)
        {
            var key = Include ? All_BATCH_PRELOADED_KEY : All_BATCH_KEY;
            var batches = _cacheManager.Get(key, () =>
            {
                return batchRepository.Table.Include(x => x.RoundCourse)
                .Include(x => x.RoundCourse.Round)
                .Include(x => x.RoundCourse.Course)
                .Include(x => x.RoundCourse.TraineeCvTemplate)
                .Include(x => x.TrainingServiceProvider)
                .Where(b => !b.Deleted).ToList();
            });
            return batches.AsQueryable();
        }

        public virtual Batch PreviousBatchGetById(object id)
        {
            return batchRepository.GetById(id);
        }

        /// <summary>
        /// For a "TSP" user, returns the batch only when its provider is one of the user's linked
        /// providers, otherwise null; a missing batch also yields null. Other callers get the
        /// repository result unchanged.
        /// </summary>
        public Batch GetById(int id)
        {
            var batch = batchRepository.GetById(id);
            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = userService.FindByUserName(
                                    System.Web.HttpContext.Current.User.Identity.Name, 1, 100).ToList();

                var tspIds = from utsp in userTrainingServiceProviderService.GetAll()
                             where utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey
                             select utsp.TrainingServiceProviderId;

                if (batch != null && tspIds.Contains(batch.TrainingServiceProviderId))
                    return batch;
                else
                    return null;
            }

            return batch;
        }

        /// <summary>
        /// Rejects null with ArgumentNullException, inserts, then drops both cached batch lists so
        /// the new row appears on the next read.
        /// </summary>
        [System.Web.Mvc.AuthorizeAttribute(Roles = "Administrator")]
        public void Insert(Batch model)
        {
            if (model == null)
                throw new System.ArgumentNullException("Batch");

            batchRepository.Insert(model);

            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }

        /// <summary>
        /// Same order as Insert: validate, write, then clear both cache keys.
        /// </summary>
        [System.Web.Mvc.AuthorizeAttribute(Roles = "Administrator")]
        public void Update(Batch model)
        {
            if (model == null)
                throw new System.ArgumentNullException("Batch");

            batchRepository.Update(model);

            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }
        /// <summary>
        /// List overload of Update; a null list throws, and the cache is cleared once after the
        /// whole list is written.
        /// </summary>
        [System.Web.Mvc.AuthorizeAttribute(Roles = "Administrator")]
        public void Update(List<Batch> model)
        {
            if (model == null)
                throw new System.ArgumentNullException("Batch");

            batchRepository.Update(model);

            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }

        /// <summary>
        /// Deletes through the repository and clears both cache keys so reads stop returning the
        /// row.
        /// </summary>
        [System.Web.Mvc.AuthorizeAttribute(Roles = "Administrator")]
        public void Delete(Batch model)
        {
            if (model == null)
                throw new System.ArgumentNullException("Batch");

            batchRepository.Delete(model);

            _cacheManager.RemoveByPattern(All_BATCH_KEY);
            _cacheManager.RemoveByPattern(All_BATCH_PRELOADED_KEY);
        }

        /// <summary>
        /// Applies the caller's predicate to the cached list, then, for "TSP" users, keeps only
        /// batches of their linked providers. The result is materialized, so later changes to the
        /// cache do not alter it.
        /// </summary>
        public List<Batch> Search(System.Linq.Expressions.Expression<Func<Batch, bool>> predicate)
        {
            var batches = _cacheManager.Get(All_BATCH_KEY, () =>
            {
                return batchRepository.Table.Include(b => b.RoundCourse)
                    .Include(b => b.RoundCourse.Round)
                    .Include(b => b.RoundCourse.Course)
                    .Include(b => b.RoundCourse.TraineeCvTemplate)
                    .Include(b => b.TrainingServiceProvider)
                    .Include(b => b.PreviousBatch)
                    .Where(b => !b.Deleted).ToList();
            }).AsQueryable();

            var query = batches.Where(predicate);

            if (System.Web.HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = userService.FindByUserName(
                                                System.Web.HttpContext.Current.User.Identity.Name, 1, 100).ToList();

                var tspIds = from utsp in userTrainingServiceProviderService.GetAll()
                             where utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey
                             select utsp.TrainingServiceProviderId;

                return query.Where(b => tspIds.Contains(b.TrainingServiceProviderId)).ToList();
            }
            else
            {
                return query.ToList();
            }
        }

        /// <summary>
        /// Looks up the provider of a batch by joining batches to providers on the provider id.
        /// When no batch with that id exists, it returns a new empty provider rather than null, so
        /// callers must not treat a non-null result as proof the batch exists.
        /// </summary>
        public TrainingServiceProvider GetTspByBatch(int batchId)
        {
            IQueryable<Batch> batches = batchRepository.Table;
            IQueryable<TrainingServiceProvider> providers = trainingServiceProviderRepository.Table;

            var query =
                from batch in batches
                join trainingServiceProvider in providers
                    on batch.TrainingServiceProviderId equals trainingServiceProvider.Id
                where batchId == batch.Id
                select trainingServiceProvider;

            if (query.Any())
            {
                return query.FirstOrDefault();
            }
            else
            {
                return new TrainingServiceProvider()
                {
                };

            }

        }

        /// <summary>
        /// Filters the unscoped batch list by optional round, provider and course id arrays; a null
        /// or empty array skips that filter. When retainmentRaiseDate is given, isClassCompleted is
        /// ignored and only batches that ended on or after that date remain.
        /// </summary>
        public IQueryable<Batch> GetBatchWithClosingDate(int[] roundId, int[] tsps, int[] courses, int isClassCompleted = 0, DateTime? retainmentRaiseDate = null) {
            // Runs first, before the list is read and filtered.
            CheckIsAnyBatchFinished();

            IQueryable<Batch> ret = GetAllWithoutLogin(true);
            if(roundId!=null && roundId.Any())
            ret=  ret.Where(x => roundId.Contains(x.RoundCourse.RoundId));

            if (courses != null && courses.Any())
                ret = ret.Where(x => courses.Contains(x.RoundCourse.CourseId));
 
            if(tsps!=null && tsps.Any())
            ret= ret.Where(x => tsps.Contains(x.TrainingServiceProviderId));

            // The isClassCompleted block below sits under this if, so it only runs when no
            // retainment date was passed.
            if(!retainmentRaiseDate.HasValue)
            if (isClassCompleted != 0)
            {
                // 1 keeps batches with an end date; any other non-zero value keeps open batches
                // that no other batch names as its previous batch. For example, if batch 7 has
                // PreviousBatchId 3, batch 3 is dropped even while its end date is still empty.
                if (isClassCompleted == 1)
                {
                    ret = ret.Where(x => x.BatchEndDate.HasValue);
                }
                else
                {
                    var transferedBatches = batchRepository.Table.Where(batch => batch.PreviousBatchId.HasValue)
                                                                .Select(batch => batch.PreviousBatchId);
                    ret = ret.Where(x => !transferedBatches.Contains(x.Id));

                    ret = ret.Where(x => x.BatchEndDate == null);
                }
            }

            if (retainmentRaiseDate.HasValue)
                ret = ret.Where(x => x.BatchEndDate != null && x.BatchEndDate.Value >= retainmentRaiseDate.Value);
            return ret;
        }

        /// <summary>
        /// Role-scoped variant built on GetAll. With a closing date, completed mode keeps batches
        /// that ended on or after it, and open mode also keeps batches with no end date. Without
        /// one, it splits purely on whether an end date exists. For example, with a closing date of
        /// 1 March, a batch that ended 20 February is dropped in both modes.
        /// </summary>
        public IQueryable<Batch> GetBatchWithClosingDate(DateTime? closingDate, bool isClassCompleted = false)
        {
            // Called before the list is read, as in the other overload.
            CheckIsAnyBatchFinished();

            IQueryable<Batch> ret = GetAll();

            if (closingDate != null)
            {
                if (isClassCompleted == true)
                {
                    ret = ret.Where(x => x.BatchEndDate != null && x.BatchEndDate >= closingDate.Value);
                }
                else
                {
                    ret = ret.Where(x => x.BatchEndDate == null || x.BatchEndDate >= closingDate.Value);
                }
            }
            else
            {
                if (isClassCompleted == true)
                {
                    ret = ret.Where(x => x.BatchEndDate != null);
                }
                else
                {
                    ret = ret.Where(x => x.BatchEndDate == null);
                }
            }
            return ret;
        }
    }
}
