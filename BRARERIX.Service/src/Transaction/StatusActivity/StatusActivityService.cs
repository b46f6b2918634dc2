/*
 * Stores StatusApprovel records through an injected repository and searches them, limiting what a
 * logged-in training service provider user can see. The filtered Search reads the current user
 * from HttpContext, so it needs a web request. For users in the TSP role, it takes their
 * membership key and finds the providers linked to that user. It then keeps only records whose
 * trainee batch belongs to one of those providers. The other members are plain reads and
 * null-checked writes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using MvcMembership;
using BRARERIX.Entity;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.StatusActivity;

namespace BRARERIX.Service.Transaction.StatusActivity
{
    public class StatusActivityService : IStatusActivityService
    {
        private readonly IRepository<StatusApprovel> _statusApprovelRepository;
        private IUserService userService;
        private BRARERIX.Service.ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService;

        public StatusActivityService(IRepository<StatusApprovel> statusApprovelRepository, MvcMembership.IUserService userService, BRARERIX.Service.ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService)
        {
            _statusApprovelRepository = statusApprovelRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
        }

        public IQueryable<StatusApprovel> GetAll()
        {
            return _statusApprovelRepository.GetAll();
        }

        public StatusApprovel GetById(int id)
        {
            // Id 0 means no record, so null is returned without a lookup.
            if (id == 0)
                return null;
            return _statusApprovelRepository.GetById(id);
        }

        public void Insert(StatusApprovel model)
        {
            if (model == null)
                throw new ArgumentNullException("StatusApprovel");

            _statusApprovelRepository.Insert(model);

        }

        public void Update(StatusApprovel model)
        {
            if (model == null)
                throw new ArgumentNullException("StatusApprovel");

            _statusApprovelRepository.Update(model);
        }

        public void Delete(StatusApprovel model)
        {
            if (model == null)
                throw new ArgumentNullException("StatusApprovel");
            _statusApprovelRepository.Update(model);
        }

        public List<StatusApprovel> Search(int? roundId, int? batchId, DateTime? fromDate, DateTime? toDate, int? messageStatus)
        {
            //Logged in user's Associated TSP
            var userList = this.userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            // For a TSP user, the first user returned by the name lookup supplies the key, so that
            // lookup must find the user. Other roles get a placeholder list that is never used,
            // because the provider filter below also runs only for the TSP role.
            var tspIds = (HttpContext.Current.User.IsInRole("TSP")) ? (userTrainingServiceProviderService.GetAll().Where(utsp=>utsp.Deleted==false&& utsp.UserId==(Guid) userList[0].ProviderUserKey)).Select(utsp=>utsp.TrainingServiceProviderId) : new[] { 0 };
            // The trainee, batch and round course are loaded with each record, so callers can read
            // them from the results.
            var data = _statusApprovelRepository.Table.Include(x => x.TraineeBatch).Include(x => x.TraineeBatch.Trainee).Include(x => x.TraineeBatch.Batch).Include(x=>x.TraineeBatch.Batch.RoundCourse);
               // A batch lies within one round, so when both ids are given only the batch filter
               // is applied.
               if (batchId.HasValue)
              {
                  data = data.Where(x => x.TraineeBatch.BatchId == batchId.Value);
              }
              else if (roundId.HasValue)
              {
                  data = data.Where(x => x.TraineeBatch.Batch.RoundCourse.RoundId == roundId.Value);
              }
            if (fromDate.HasValue)
            {
                // Both date bounds are inclusive and compare full date-times. For example, with
                // toDate at midnight, a record created at 10:00 that same day is excluded.
                data = data.Where(x => x.DateCreated >= fromDate);
            }
            if (toDate.HasValue)
            {
                data = data.Where(x => x.DateCreated <= toDate);
            }
            if (messageStatus.HasValue)
            {
                data = data.Where(x => x.MessageStatus == messageStatus.Value);
            }
            if (HttpContext.Current.User.IsInRole("TSP"))//User is in Tsp rol
            {
                //Fetch data related to logged In user's Assiciated TSPs
                data = data.Where(b => tspIds.Contains(b.TraineeBatch.Batch.TrainingServiceProviderId));
                // TSP results are capped at 500 rows. There is no ordering, so the database
                // decides which 500 come back.
                data = data.Take(500);
            }
            return data.ToList();
        }


        /// <summary>
        /// The predicate goes to the repository's own Search, and no related data is included.
        /// </summary>
        public IQueryable<StatusApprovel> Search(Expression<Func<StatusApprovel, bool>> predicate)
        {
            return _statusApprovelRepository.Search(predicate);
        }
    }
}
