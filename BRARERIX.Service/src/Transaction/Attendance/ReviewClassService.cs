/*
 * Reads and writes review class rows, limiting what a signed-in user in the TSP role can list to
 * the batches of the training service providers linked to that user. The other methods check their
 * argument and pass it to the repository.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Attendance;
using System.Web;
using BRARERIX.Entity.ApplicationSetup;
using System.Web.Security;
using BRARERIX.Service.ApplicationSetup;

namespace BRARERIX.Service.Transaction.Attendance
{
    public class ReviewClassService : IReviewClassService
    {
        private IRepository<ReviewClass> reviewClassRepository;
        private MvcMembership.IUserService userService;
        private IUserTrainingServiceProviderService userTrainingServiceProviderService;
        public ReviewClassService(IRepository<ReviewClass> reviewClassRepository, MvcMembership.IUserService userService, IUserTrainingServiceProviderService userTrainingServiceProviderService)
        {
            this.reviewClassRepository = reviewClassRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
        }

        public IQueryable<ReviewClass> GetAll()
        {
            var data = reviewClassRepository.Table.Include(x => x.Batch).Include(x => x.Batch.RoundCourse).Include(x => x.Batch.RoundCourse.Round);

            var currentUser = HttpContext.Current.User;
            // An anonymous request gets every row, deleted ones included.
            if (!currentUser.Identity.IsAuthenticated)
            {
                return data;
            }

            // The first user found by name supplies the key matched against UserId; it is read
            // only for users in the TSP role.
            var userList = userService.FindByUserName(currentUser.Identity.Name, 1, 100).ToList();
            var tspIds = currentUser.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == ((Guid)userList[0].ProviderUserKey)).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
            // Signed-in users outside the TSP role also get every row unfiltered, deleted ones
            // included.
            if (!currentUser.IsInRole("TSP"))
            {
                return data;
            }
            // TSP users see only kept rows whose batch belongs to one of their providers; with no
            // provider links the result is empty.
            return data.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId));

        }
        public ReviewClass GetById(long id)
        {
            // Id 0 returns null without asking the repository.
            if (id == 0)
                return null;

            return reviewClassRepository.GetById(id);
        }

        public void Insert(ReviewClass model)
        {
            if (model == null)
                throw new ArgumentNullException("ReviewClass");
            reviewClassRepository.Insert(model);
        }

        public void Insert(List<ReviewClass> models)
        {
            // An empty list throws ArgumentNullException; a null list fails on Count with a
            // NullReferenceException first.
            if (models.Count == 0)
                throw new ArgumentNullException("ReviewClass");
            reviewClassRepository.Insert(models);

        }

        public void Update(ReviewClass model)
        {
            if (model == null)
                throw new ArgumentNullException("ReviewClass");

            reviewClassRepository.Update(model);
        }

        public void Delete(ReviewClass model)
        {
            if (model == null)
                throw new ArgumentNullException("DailyAttendance");

            reviewClassRepository.Delete(model);
        }

    }
}
