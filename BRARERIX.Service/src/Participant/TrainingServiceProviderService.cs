/*
 * Serves training service providers, their bio-reader assignments and their faculty links through
 * three repositories. Reads of providers and faculty links are scoped to the signed-in user when
 * that user is in the TSP role. For those reads, GetAll and GetAllFacultyInTsp look the current
 * user up by name through the user service. They then collect the provider ids linked to that user
 * through the user-provider service and keep only rows with those ids; users outside the role see
 * every row. Every write method for the three entity kinds has the same shape: reject a null
 * model, then hand it to the matching repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using System.Linq.Expressions;
using BRARERIX.Entity.ApplicationSetup;
using MvcMembership;
using System.Web.Security;
using System.Web;
using System.Data.Entity;

namespace BRARERIX.Service.Participant
{
    public class TrainingServiceProviderService : ITrainingServiceProviderService
    {
        private IRepository<TrainingServiceProvider> tspRepository;
        private IRepository<TspBioReader> tspBioReaderRepository;
        private IRepository<FacultyInTsp> facultyInTspRepository;
        private IUserService userService;
        private BRARERIX.Service.ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService;
        public TrainingServiceProviderService(IRepository<TrainingServiceProvider> tspRepository, IRepository<TspBioReader> tspBioReaderRepository, IRepository<FacultyInTsp> facultyInTspRepository, IUserService userService, BRARERIX.Service.ApplicationSetup.IUserTrainingServiceProviderService userTrainingServiceProviderService)
        {
            this.tspRepository = tspRepository;
            this.tspBioReaderRepository = tspBioReaderRepository;
            this.facultyInTspRepository = facultyInTspRepository;
            this.userService = userService;
            this.userTrainingServiceProviderService = userTrainingServiceProviderService;
        }
        public List<TrainingServiceProvider> GetAll()
        {
            // The user is found by the name on HttpContext.Current, so this needs an active
            // request. Only the first match is read below, and only for a TSP user; if no user
            // comes back, indexing userList[0] throws for that user.
            var userList = userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            // For a TSP user, the ids come from non-deleted user-provider links whose UserId
            // equals the first match's ProviderUserKey cast to Guid. Other users get the
            // placeholder {0}, which the unfiltered branch below never reads.
            IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (System.Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
            // TSP users get only the non-deleted providers linked to them, and everyone else gets
            // every non-deleted provider. Both branches load the result into a list.
            if (HttpContext.Current.User.IsInRole("TSP"))
                return tspRepository.Table.Where(x => !x.Deleted && tspIds.Contains(x.Id)).ToList();
            return tspRepository.Table.Where(x=>!x.Deleted).ToList();
        }

        public TrainingServiceProvider GetById(int id)
        {
            // An id of 0 is taken as no id and returns null without a repository call.
            if (id == default(int))
                return null;
            return tspRepository.GetById(id);
        }

        public void Insert(TrainingServiceProvider model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            tspRepository.Insert(model);
        }

        public void Update(TrainingServiceProvider model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            tspRepository.Update(model);
        }

        /// <summary>
        /// Delete hands the model to the repository's Update, so the row is saved with the model's
        /// current values rather than removed. GetAll leaves out rows whose Deleted is true.
        /// </summary>
        public void Delete(TrainingServiceProvider model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            tspRepository.Update(model);
        }
        
        /// <summary>
        /// The caller's predicate is the only filter; no Deleted or role filter is added, and the
        /// matches are loaded into a list.
        /// </summary>
        public List<TrainingServiceProvider> Search(Expression<Func<TrainingServiceProvider, bool>> predicate)
        {
            return tspRepository.Search(predicate).ToList();
        }

        /// <summary>
        /// Returns the repository query unfiltered and not yet run, so callers can add filters
        /// before it executes.
        /// </summary>
        public IQueryable<TspBioReader> GetAllTspBioReader()
        {
            return tspBioReaderRepository.GetAll();
        }

        public TspBioReader GetByIdTspBioReader(int id)
        {
            if (id == default(int))
                return null;
            return tspBioReaderRepository.GetById(id);
        }

        public void InsertTspBioReader(TspBioReader model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider Reader Assign");
            tspBioReaderRepository.Insert(model);
        }

        public void UpdateTspBioReader(TspBioReader model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider Reader Assign");
            tspBioReaderRepository.Update(model);
        }

        /// <summary>
        /// Like Delete above, this saves the model through Update instead of removing it.
        /// </summary>
        public void DeleteTspBioReader(TspBioReader model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider Reader Assign");
            tspBioReaderRepository.Update(model);
        }

        public IQueryable<TspBioReader> SearchTspBioReader(Expression<Func<TspBioReader, bool>> predicate)
        {
            return tspBioReaderRepository.Search(predicate);
        }
        
        public IQueryable<FacultyInTsp> GetAllFacultyInTsp()
        {
            var userList = userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
            IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ? userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (System.Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
            // Scoped the same way as GetAll, keyed here on each link's TrainingServiceProviderId.
            // Neither branch filters on Deleted. The Include calls eager-load the faculty, its
            // personal detail and the provider when the query runs.
            if (HttpContext.Current.User.IsInRole("TSP"))
                return facultyInTspRepository.GetAll().Include(x => x.Faculty).Include(x => x.Faculty.PersonalDetail).Include(x => x.TrainingServiceProvider).Where(x=>tspIds.Contains(x.TrainingServiceProviderId));
            return facultyInTspRepository.GetAll().Include(x => x.Faculty).Include(x => x.Faculty.PersonalDetail).Include(x => x.TrainingServiceProvider);
        }

        public FacultyInTsp GetByIdFacultyInTsp(int id)
        {
            if (id == default(int))
                return null;
            return facultyInTspRepository.GetById(id);
        }

        public void InsertFacultyInTsp(FacultyInTsp model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            facultyInTspRepository.Insert(model);
        }

        public void UpdateFacultyInTsp(FacultyInTsp model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            facultyInTspRepository.Update(model);
        }

        public void DeleteFacultyInTsp(FacultyInTsp model)
        {
            if (model == null)
                throw new ArgumentNullException("TrainingServiceProvider");
            facultyInTspRepository.Update(model);
        }

        public IQueryable<FacultyInTsp> SearchFacultyInTsp(Expression<Func<FacultyInTsp, bool>> predicate)
        {
            // Unlike SearchTspBioReader, this starts from Table with the provider, faculty and
            // personal detail eager-loaded, then applies the caller's predicate. No role scoping
            // applies.
            return facultyInTspRepository.Table.Include(x => x.TrainingServiceProvider).Include(x => x.Faculty).Include(x => x.Faculty.PersonalDetail).Where(predicate);
        }
    }
}
