/*
 * Serves examination marks entries and exam pick-lists for batches. The list helpers resolve a
 * batch to its round course and return that course's non-deleted exams, split by whether a
 * schedule date is set. GetAll reads a repository query held by the cache manager, and the write
 * methods clear that cache entry after each write so the next read rebuilds it. For users in the
 * TSP role, GetAll and Search keep only entries whose batch belongs to a training service provider
 * linked to the signed-in user, so both need a current HTTP context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using System.Web.Mvc;
using BRARERIX.Entity.RoundReference;
using System.Data.Entity;
using System.Web.Security;
using MvcMembership;
using BRARERIX.Service.ApplicationSetup;
using System.Web;
using System.Linq.Expressions;
using BRARERIX.Entity.Caching;

namespace BRARERIX.Service.Examination
{
    public class ExaminationMarksEntryService : IExaminationMarksEntryService
    {
        public IRepository<ExaminationMarksEntry> examinationMarksEntryRepository;
        public IRepository<Batch> batchRepository;
        public IRepository<CourseExamination> courseExaminationRepository;
        private IUserService _userService;
        private IUserTrainingServiceProviderService _userTrainingServiceProviderService;
        private readonly ICacheManager _cacheManager;

        /// <summary>
        /// Cache key for the unfiltered entries query that GetAll reads and that Insert, Update and
        /// Delete clear.
        /// </summary>
        private const string All_BATCH_EXAMINATION_KEY = "brarerix.all.batchexamination";
        /// <summary>
        /// Cache key used by Search; its text begins with the full text of the key above.
        /// </summary>
        private const string All_BATCH_EXAMINATION_PRELOADED_KEY = "brarerix.all.batchexamination.preloaded";

        public ExaminationMarksEntryService(IRepository<ExaminationMarksEntry> examinationMarksEntryRepository, IRepository<Batch> batchRepository, IRepository<CourseExamination> courseExaminationRepository,
             IUserService userService, IUserTrainingServiceProviderService userTrainingServiceProviderService, ICacheManager cacheManager)
        {
            this.examinationMarksEntryRepository = examinationMarksEntryRepository;
            this.batchRepository = batchRepository;
            this.courseExaminationRepository = courseExaminationRepository;
            _userService = userService;
            _userTrainingServiceProviderService = userTrainingServiceProviderService;
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// Lists exams without a schedule date for the batch's round course, ordered by short
        /// number. The batch id must exist, because batch is dereferenced inside the filter.
        /// </summary>
        public IList<SelectListItem> GetCoursesExamination(int id)
        {
            Batch batch = batchRepository.GetAll().Where(x => x.Id == id).FirstOrDefault();
            return courseExaminationRepository.GetAll().Where(ce => !ce.Deleted && ce.RoundCourseId == batch.RoundCourseId && ce.ScheduleDate == null).OrderBy(ce=>ce.ExamShortNo).Select(ce => new SelectListItem() { Value = ce.Id.ToString(), Text = ce.ExamNo }).ToList();
        }

        /// <summary>
        /// Counterpart of GetCoursesExamination for exams that do have a schedule date. The batch
        /// must exist for the same reason, and each item's text joins the exam number and the date,
        /// written as two-digit day, two-digit month and four-digit year.
        /// </summary>
        public IList<SelectListItem> GetVceCoursesExamination(int id)
        {
            Batch batch = batchRepository.GetAll().Where(x => x.Id == id).FirstOrDefault();
            // ToList before Select makes the date formatting run in memory on loaded rows rather
            // than inside the database query, and the ScheduleDate != null filter ensures .Value
            // always has a value.
            return courseExaminationRepository.GetAll().Where(ce => !ce.Deleted && ce.RoundCourseId == batch.RoundCourseId && ce.ScheduleDate != null).OrderBy(ce=>ce.ExamShortNo).ToList().Select(ce => new SelectListItem() { Value = ce.Id.ToString(), Text = string.Format("{0} - {1}", ce.ExamNo, ce.ScheduleDate.Value.ToString("dd/MM/yyyy")) }).ToList();
        }

        public List<ExaminationMarksEntry> GetAll()
        {
            IQueryable<ExaminationMarksEntry> examinationMarksEntry_list =
                _cacheManager.Get(All_BATCH_EXAMINATION_KEY, () => this.examinationMarksEntryRepository.GetAll());

            // Users outside the TSP role get every cached entry.
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // Uses the first membership user matching the signed-in name; userList[0] throws
                // if the lookup returns none.
                List<MembershipUser> userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                // Keeps only entries whose trainee batch's batch has a TrainingServiceProviderId
                // among the providers linked to that user through non-deleted links.
                examinationMarksEntry_list = examinationMarksEntry_list.Where(x => tspIds.Contains(x.TraineeBatch.Batch.TrainingServiceProviderId));
            }

            return examinationMarksEntry_list.ToList();

        }

        public ExaminationMarksEntry GetById(int id)
        {
            if (id == 0) return null;
            return examinationMarksEntryRepository.GetById(id);
        }

        public void Insert(ExaminationMarksEntry model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationMarksEntry");
            examinationMarksEntryRepository.Insert(model);

            // The cache is cleared only after the repository write returns, so a later GetAll
            // reads fresh data; if the write throws, the cached entry stays as it was.
            _cacheManager.RemoveByPattern(All_BATCH_EXAMINATION_KEY);

        }

        public void Update(ExaminationMarksEntry model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationMarksEntry");
            examinationMarksEntryRepository.Update(model);

            _cacheManager.RemoveByPattern(All_BATCH_EXAMINATION_KEY);
        }

        public void Delete(ExaminationMarksEntry model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationMarksEntry");
            // Persisted through Update rather than removed, then the same cache entry is cleared
            // as in Insert and Update.
            examinationMarksEntryRepository.Update(model);

            _cacheManager.RemoveByPattern(All_BATCH_EXAMINATION_KEY);
        }

        /// <summary>
        /// Returns entries matching predicate, narrowed for TSP users as in GetAll. When inclued is
        /// true, the related batch, round, trainee details and spot entry are loaded eagerly with
        /// the results.
        /// </summary>
        public List<ExaminationMarksEntry> Search(Expression<Func<ExaminationMarksEntry, bool>> predicate, bool inclued = false)
        {
            IQueryable<ExaminationMarksEntry> query = examinationMarksEntryRepository.Table;

            if (inclued)
            {
                 // Including a navigation path also loads every entity along it, so the Round path
                 // brings RoundCourse as well.
                 query = query
                .Include(x => x.BatchExamination)
                    .Include(x => x.BatchExamination.Batch)
                        .Include(x=>x.BatchExamination.Batch.RoundCourse.Round)
                .Include(x => x.TraineeBatch)
                    .Include(x => x.TraineeBatch.Trainee)
                        .Include(x => x.TraineeBatch.Trainee.PersonalDetail)
                        .Include(x => x.TraineeBatch.Trainee.AcademicCertificateDelivered)
                        .Include(x => x.TraineeBatch.Trainee.TraineeBankAccount)
                        .Include(x => x.TraineeBatch.Trainee.TeachingEngagement)
                        .Include(x => x.SpotExaminationMarksEntry);
            }

            //Get all records
            _cacheManager.Get(All_BATCH_EXAMINATION_PRELOADED_KEY,
                () => query);

            // The predicate is applied to the local query, so it runs in the same database query
            // as any includes when the list is built.
            IQueryable<ExaminationMarksEntry> examinationMarksEntry_list = query.Where(predicate); //Filter results

            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                List<MembershipUser> userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => !utsp.Deleted && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };

                // The same provider filter as GetAll, applied after the caller's predicate.
                examinationMarksEntry_list = examinationMarksEntry_list.Where(x=>tspIds.Contains(x.TraineeBatch.Batch.TrainingServiceProviderId));
            }

            return examinationMarksEntry_list.ToList();
        }
    }
}
