/*
 * Serves trainee enrolment records (TraineeBatch rows linking a trainee to a batch) and the
 * transfers, certificates and failed-result counts tied to them. A user in the "TSP" role sees
 * only enrolments whose batch belongs to a training service provider linked to that user in the
 * user-provider records. For other roles, no such filter is applied. The lookups by number, name,
 * email or user id fill one cached list of enrolments on first use and then filter it in memory.
 * Insert, Update and Delete write through the repository and then clear cache entries by pattern.
 * Most read methods read HttpContext.Current, so they need a live web request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.RoundReference;
using System.Data.Entity;
using System.Web;
using System.Web.Security;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Caching;
using BRARERIX.Service.ApplicationSetup;
using MvcMembership;
namespace BRARERIX.Service.Participant
{
    public class TraineeBatchService : ITraineeBatchService
    {
        private IRepository<TraineeBatch> traineeBatchRepository;
        private IRepository<Trainee> traineeRepository;
        private IRepository<ExaminationMarksEntry> examinationMarksEntryRepository;
        private IRepository<CertificateIssued> certificateIssuedRepository;
        private IRepository<TraineeTransfer> traineeTransferRepository;
        private IUserService _userService;
        private IUserTrainingServiceProviderService _userTrainingServiceProviderService;
        private ICacheManager _cacheManager;
        /// <summary>
        /// Used only as the removal pattern after writes; the lookups cache under the key below it.
        /// </summary>
        private const string All_TRAINEE_KEY = "brarerix.all.trainee";
        private const string All_TRAINEE_BATCH_KEY = "brarerix.all.trainee.batch";
        private const string All_TRAINEE_BATCH_IdORNAME_KEY = "brarerix.all.trainee.batch.Cariteria";
        private const string All_TRAINEE_BATCH_INCLUDE_KEY = "brarerix.all.trainee.batch.include";
        public TraineeBatchService(IRepository<TraineeBatch> traineeBatchRepository, IRepository<Trainee> traineeRepository, IRepository<ExaminationMarksEntry> examinationMarksEntryRepository, IRepository<CertificateIssued> certificateIssuedRepository, IRepository<TraineeTransfer> traineeTransferRepository, IUserService userService,
            IUserTrainingServiceProviderService userTrainingServiceProviderService, ICacheManager cacheManager)
        {
            this.traineeBatchRepository = traineeBatchRepository;
            this.traineeRepository = traineeRepository;
            this.examinationMarksEntryRepository = examinationMarksEntryRepository;
            this.certificateIssuedRepository = certificateIssuedRepository;
            this.traineeTransferRepository = traineeTransferRepository;
            _userService = userService;
            _userTrainingServiceProviderService = userTrainingServiceProviderService;
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// Include eagerly loads the batch, round course, course and trainee details.
        /// ContinuingOnly keeps enrolments with no undeleted withdrawal. The result stays an
        /// unexecuted query, so callers can add filters and paging that run in the database.
        /// </summary>
        public IQueryable<TraineeBatch> GetAll(bool ContinuingOnly = false, bool Include = false)
        {
            var query = traineeBatchRepository.Table;
            if (Include)
            {
                // This replaces the plain table query, so the Where filters below are added on top
                // of the includes.
                query = traineeBatchRepository.Table
                  .Include(x => x.Batch)
                  .Include(x => x.Batch.RoundCourse)
                  .Include(x => x.Batch.RoundCourse.Course)
                  .Include(x => x.Trainee)
                  .Include(x => x.Trainee.PersonalDetail)
                  .Include(x => x.Trainee.TraineeBankAccount)
                  .Include(x => x.Trainee.AcademicCertificateDelivered)
                  .Include(x => x.Trainee.TeachingEngagement);

            }


            if (ContinuingOnly)
            {
                // For example, an enrolment whose only withdrawal is marked deleted stays in the
                // result, while one with any undeleted withdrawal is dropped.
                query = query.Where(x => !x.TraineeWithdrawls.Where(y => (!y.Deleted)).Any());
            }

            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // Finds the membership user by the logged-in name, taking page 1 with up to 100
                // users, and uses the first user's ProviderUserKey as the Guid user id.
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // The provider ids are not read here; they are evaluated when the returned query
                // is enumerated.
                IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                    _userTrainingServiceProviderService.GetAll()
                    .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                    .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                // A TSP user also loses deleted enrolments, which other roles still receive from
                // this method.
                return query.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId));
            }
            return query;
        }

        public IQueryable<TraineeTransfer> GetAllTraineeTransfer()
        {
            return traineeTransferRepository.Table;
        }

        /// <summary>
        /// An id of 0 returns null without a repository call. For a TSP user, the enrolment comes
        /// back only if its batch belongs to one of that user's providers; otherwise the result is
        /// null, the same as when no record is found.
        /// </summary>
        public TraineeBatch GetById(int id)
        {
            if (id == 0)
                return null;
            var traineeBatch = traineeBatchRepository.GetById(id);
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                    _userTrainingServiceProviderService.GetAll()
                    .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                    .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                // The null check comes first, so Batch is never read for a missing record.
                if (traineeBatch != null && tspIds.Contains(traineeBatch.Batch.TrainingServiceProviderId))
                {
                    return traineeBatch;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return traineeBatch;
            }



        }

        /// <summary>
        /// Matches CF course enrolments whose trainee number or name equals the input exactly, with
        /// case-sensitive ordinal string equality. Unlike the other lookups, it does not require
        /// CurrentBatch, so past enrolments of the trainee are returned too. Blank input returns an
        /// empty list without touching the cache.
        /// </summary>
        public List<TraineeBatch> GetCfTraineeByNoOrName(string traineeNoOrName)
        {
            if (string.IsNullOrWhiteSpace(traineeNoOrName))
                return new List<TraineeBatch>();
            // This query runs only when the cache has no entry under the key; otherwise the cached
            // list is used and these includes are not re-applied.
            var query = traineeBatchRepository.Table
                  .Include(x => x.Trainee)
                  .Include(x => x.Trainee.PersonalDetail)
                  .Include(x => x.Batch)
                  .Include(x => x.Batch.RoundCourse)
                  .Include(x => x.Batch.RoundCourse.Course);
            // Every lookup method uses this key and caches the whole enrolment table, with the
            // same Includes, so that the cached rows carry them whichever method fills the cache
            // first. The later filters run in memory over that list.
            var result = _cacheManager.Get(All_TRAINEE_BATCH_IdORNAME_KEY, () =>
            {
                return query.ToList();
            }).Where(tb => tb.Batch.RoundCourse.Course.CourseType == (int)CourseType.CF && (traineeNoOrName.Equals(tb.Trainee.TraineeNo) || traineeNoOrName.Equals(tb.Trainee.Name)));


            // result is a deferred in-memory filter. Any runs it once, and the ToList calls below
            // run it again over the same cached list.
            if (result.Any())
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                        _userTrainingServiceProviderService.GetAll()
                        .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                        .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                    // For TSP users, deleted enrolments and enrolments of other providers are
                    // dropped in memory, after the cached list has been filtered.
                    return result.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId)).ToList();
                }
                else
                {
                    return result.ToList();
                }

            }
            return new List<TraineeBatch>();
        }
        /// <summary>
        /// This works like the CF lookup but covers every course type and keeps only enrolments
        /// flagged as the trainee's current batch. Blank input yields an empty list.
        /// </summary>
        public List<TraineeBatch> GetTraineeByNoOrName(string traineeNoOrName)
        {
            if (string.IsNullOrWhiteSpace(traineeNoOrName))
                return new List<TraineeBatch>();

            var query = traineeBatchRepository.Table
                  .Include(x => x.Trainee)
                  .Include(x => x.Trainee.PersonalDetail)
                  .Include(x => x.Batch)
                  .Include(x => x.Batch.RoundCourse)
                  .Include(x => x.Batch.RoundCourse.Course);
            var result = _cacheManager.Get(All_TRAINEE_BATCH_IdORNAME_KEY, () =>
            {
                return query.ToList();
            }).Where(tb => tb.CurrentBatch == true && (traineeNoOrName.Equals(tb.Trainee.TraineeNo) || traineeNoOrName.Equals(tb.Trainee.Name)));


            if (result.Any())
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                        _userTrainingServiceProviderService.GetAll()
                        .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                        .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                    return result.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId)).ToList();
                }
                else
                {
                    return result.ToList();
                }

            }
            return new List<TraineeBatch>();
        }
        /// <summary>
        /// Returns the first current enrolment whose trainee email equals the input exactly, or
        /// null. The email is compared as given, so differing case does not match. For a TSP user,
        /// a match outside that user's providers also gives null.
        /// </summary>
        public TraineeBatch GetTraineeByEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return null;
            var query = traineeBatchRepository.Table
                  .Include(x => x.Trainee)
                  .Include(x => x.Trainee.PersonalDetail)
                  .Include(x => x.Batch.RoundCourse.Course);
            var result = _cacheManager.Get(All_TRAINEE_BATCH_IdORNAME_KEY, () =>
            {
                return query.ToList();
            }).Where(tb => tb.CurrentBatch == true && (email.Equals(tb.Trainee.Email)));


            if (result.Any())
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                        _userTrainingServiceProviderService.GetAll()
                        .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                        .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                    return result.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId)).FirstOrDefault();
                }
                else
                {
                    return result.FirstOrDefault();
                }

            }
            return null;
        }
        /// <summary>
        /// Returns the first current enrolment of the trainee whose UserId equals the given Guid,
        /// or null. This lookup applies no role-based provider filter.
        /// </summary>
        public TraineeBatch GetTraineeByUserId(Guid userId)
        {


            var query = traineeBatchRepository.Table
                  .Include(x => x.Trainee)
                  .Include(x => x.Trainee.PersonalDetail)
                  .Include(x => x.Batch.RoundCourse.Course);
            var result = _cacheManager.Get(All_TRAINEE_BATCH_IdORNAME_KEY, () =>
            {
                return query.ToList();
            }).Where(tb => tb.CurrentBatch == true && (tb.Trainee.UserId == userId))
                    .FirstOrDefault();

            if (result != null)
            {
                return result;
            }
            return null;
        }
        /// <summary>
        /// A null model throws ArgumentNullException. The cache is cleared only after the
        /// repository insert returns, so a failed insert leaves the cache as it was.
        /// </summary>
        public void Insert(TraineeBatch model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeBatch");
            traineeBatchRepository.Insert(model);
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }

        public void Update(TraineeBatch model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeBatch");
            traineeBatchRepository.Update(model);
            // Removal goes by the pattern "brarerix.all.trainee". Whether that pattern also clears the
            // "brarerix.all.trainee.batch..." keys depends on how ICacheManager matches patterns.
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }

        /// <summary>
        /// Hands the model to the repository's Update rather than a removal, so the row is written
        /// back with whatever values the caller set, and then the cache is cleared.
        /// </summary>
        public void Delete(TraineeBatch model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeBatch");
            traineeBatchRepository.Update(model);
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }


        /// <summary>
        /// The predicate is appended after the includes and runs in the database, so it must be
        /// translatable by Entity Framework. A TSP user gets the same deleted-row and provider
        /// restriction as in GetAll.
        /// </summary>
        public IQueryable<TraineeBatch> Search(Expression<Func<TraineeBatch, bool>> predicate)
        {

            var query = traineeBatchRepository.Table
                   .Include(x => x.Batch)
                   .Include(x => x.Batch.RoundCourse)
                   .Include(x => x.Batch.RoundCourse.Course)
                   .Include(x => x.Trainee)
                   .Include(x => x.Trainee.PersonalDetail)
                   .Include(x => x.Trainee.TraineeBankAccount)
                   .Include(x => x.Trainee.AcademicCertificateDelivered)
                   .Include(x => x.Trainee.TeachingEngagement)
                   .Where(predicate);
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                IEnumerable<int> tspIds = HttpContext.Current.User.IsInRole("TSP") ?
                    _userTrainingServiceProviderService.GetAll()
                    .Where(utsp => !utsp.Deleted && (utsp.UserId == (Guid)userList[0].ProviderUserKey))
                    .Select(utsp => utsp.TrainingServiceProviderId) : new int[1];
                return query.Where(b => !b.Deleted && tspIds.Contains(b.Batch.TrainingServiceProviderId));
            }
            return query;
        }

        /// <summary>
        /// The current, undeleted enrolments of one batch of the round, ordered by trainee number,
        /// each with the number of its examination results that are not a pass (ResultStatus other
        /// than 0, as the examination marks record it), deleted marks left out. Search supplies the
        /// includes and the TSP restriction.
        /// </summary>
        public List<TraineeList> GetTrainees(int roundId, int batchId)
        {
            // For example, with roundId 3 and batchId 7, this keeps undeleted current enrolments
            // in batch 7 whose round course is in round 3. A batch of another round therefore
            // yields an empty list.
            var traineeBatches = Search(tb => !tb.Deleted && tb.CurrentBatch && tb.BatchId == batchId && tb.Batch.RoundCourse.RoundId == roundId)
                .OrderBy(tb => tb.Trainee.TraineeNo)
                .ToList();
            // The id list is turned into an IN filter in the marks query. An empty list gives no
            // counts, so every FailedCount is 0.
            var traineeBatchIds = traineeBatches.Select(tb => tb.Id).ToList();
            // The grouping and counting run in the database; only one id and count pair per
            // enrolment comes back. For example, enrolment 12 with undeleted marks of status 0, 1
            // and 2 and a deleted mark of status 1 gets a count of 2.
            var failedCounts = examinationMarksEntryRepository.Table
                .Where(x => !x.Deleted && x.ResultStatus != 0 && traineeBatchIds.Contains(x.TraineeBatchId))
                .GroupBy(x => x.TraineeBatchId)
                .Select(g => new { TraineeBatchId = g.Key, Count = g.Count() })
                .ToList()
                .ToDictionary(x => x.TraineeBatchId, x => x.Count);

            // Enrolments with no failing marks have no dictionary entry and get 0. The list keeps
            // the trainee-number order of the Search result.
            return traineeBatches.Select(tb => new TraineeList
            {
                TraineeBatch = tb,
                FailedCount = failedCounts.ContainsKey(tb.Id) ? failedCounts[tb.Id] : 0
            }).ToList();
        }

        /// <summary>
        /// Loads each certificate with its enrolment, batch, round course and course. No role
        /// filter is applied, and the query is returned unexecuted.
        /// </summary>
        public IQueryable<CertificateIssued> CertificateIssuedGetAll()
        {
            return certificateIssuedRepository.Table
                  .Include(x => x.TraineeBatch)
                  .Include(x => x.TraineeBatch.Batch)
                  .Include(x => x.TraineeBatch.Batch.RoundCourse)
                  .Include(x => x.TraineeBatch.Batch.RoundCourse.Course);
        }
        /// <summary>
        /// Runs at once and returns every certificate row for the enrolment id, deleted ones
        /// included, with no related data eagerly loaded.
        /// </summary>
        public List<CertificateIssued> GetCertificateIssuedByTraineeBatchId(int TraineeBatchId)
        {
            return certificateIssuedRepository.Table
                .Where(x => x.TranineeBatchId == TraineeBatchId).ToList();
        }
    }
}
