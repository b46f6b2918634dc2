/*
 * Stores class meeting links for batches. For users in the TSP role, reads are narrowed to links
 * whose batch belongs to a training service provider tied to that user. GetAll and Search share
 * this filter: they look up the signed-in user by name, collect provider ids from that user's
 * non-Deleted provider links, and keep only links whose batch's TrainingServiceProviderId is among
 * those ids. Both read HttpContext.Current, so they need a current web request.
 */
using MvcMembership;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using BRARERIX.Entity;
using BRARERIX.Entity.Schedule;
using BRARERIX.Service.ApplicationSetup;

namespace BRARERIX.Service.Schedule
{
    public class ZoomClassLinkService : IZoomClassLinkService
    {
        private IRepository<ZoomClassLink> _zoomClassLinkRepository;

        private IUserService _userService;
        private IUserTrainingServiceProviderService _userTrainingServiceProviderService;

        public ZoomClassLinkService(IRepository<ZoomClassLink> zoomClassLinkRepository, IUserService userService, IUserTrainingServiceProviderService userTrainingServiceProviderService)
        {
            _zoomClassLinkRepository = zoomClassLinkRepository;
            _userService = userService;
            _userTrainingServiceProviderService = userTrainingServiceProviderService;
        }
        public void Delete(ZoomClassLink model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ZoomClassLink");
            }

            _zoomClassLinkRepository.Delete(model);
        }


        public IQueryable<ZoomClassLink> GetAll()
        {
            IQueryable<ZoomClassLink> links = _zoomClassLinkRepository.Table;

            links = links.Include(x => x.Batch);

            // Users outside the TSP role fall through and get every link, with Batch loaded.
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // The first user returned supplies ProviderUserKey, which is cast to Guid below.
                // If FindByUserName returns no users, userList[0] throws.
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // The role test is repeated inside a branch where it already holds, so the new
                // int[1] alternative is never taken here. AsEnumerable pulls all user-provider
                // rows into memory before the UserId and Deleted filter runs.
                IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().AsEnumerable().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                // Contains on the in-memory id sequence becomes an IN test in SQL when the query
                // runs. A TSP user with no active provider links gets no rows.
                return links.Where(b => tspIds.Contains(b.Batch.TrainingServiceProviderId));
            }

            return links;
        }

        public ZoomClassLink GetById(int id)
        {
            // An id of 0 returns null without calling the repository.
            if (id == 0)
            {
                return null;
            }

            return _zoomClassLinkRepository.GetById(id);
        }

        public void Insert(ZoomClassLink model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ZoomClassLink");
            }

            _zoomClassLinkRepository.Insert(model);
        }

        public IQueryable<ZoomClassLink> Search(Expression<Func<ZoomClassLink, bool>> predicate)
        {
            IQueryable<ZoomClassLink> links = _zoomClassLinkRepository.Search(predicate);

            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // Applies the same provider filter as GetAll on top of the caller's predicate.
                // Unlike GetAll, Batch is not eager-loaded here.
                IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().AsEnumerable().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                return links.Where(b => tspIds.Contains(b.Batch.TrainingServiceProviderId));
            }

            return links;
        }

        public void Update(ZoomClassLink model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ZoomClassLink");
            }

            _zoomClassLinkRepository.Update(model);
        }
    }
}
