/*
 * Serves trainee records and the profile data attached to them, such as personal, academic,
 * experience, certificate, project, bank, contact, designation and key-skill rows, through one
 * repository per entity type. Trainee reads build an Entity Framework query with eager-loaded
 * navigation properties. When the signed-in web user is in the "TSP" role, the code looks up that
 * user's training service provider ids and keeps only trainees whose batches belong to one of
 * those providers. Lookups by email, trainee number, number plus birth date, and the faculty list
 * go through the cache manager, and trainee Insert, Update and Delete clear the trainee keys by
 * pattern. Most child-record deletes are soft: they set Deleted and DeleteDate and save through
 * Update, and the matching GetAll methods leave those rows out. Every read that checks roles goes
 * through HttpContext.Current, so those methods need an active web request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using System.Data.Entity;
using System.Data;
using System.Web.Security;
using MvcMembership;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Service.ApplicationSetup;
using System.Web;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Career;

namespace BRARERIX.Service.Participant
{
    public class TraineeService : ITraineeService
    {
        #region Fields
        /// <summary>
        /// One repository per entity type. The constructor sets each of them once and nothing
        /// reassigns them, and each region of methods below works through its own repository.
        /// </summary>
        private IRepository<Trainee> traineeRepository;
        private IRepository<TraineeBatch> traineeBatchRepository;
        private IRepository<PersonalDetail> personalDetailRepository;
        private IRepository<AdditionalInfo> additionalInfoRepository;
        private IRepository<AcademicDetail> academicDetailRepository;
        private IRepository<TrainingCertification> trainingCertificationRepository;
        private IRepository<TraineeExperience> traineeExperienceRepository;
        private IRepository<TraineeReference> traineeReferenceRepository;
        private IRepository<VendorCertificate> vendorCertificateRepository;
        private IRepository<TeachingEngagement> teachingEngagementRepository;
        private IRepository<TraineeProject> traineeProjectRepository;
        private IRepository<TraineeBankAccount> traineeBankAccountRepository;
        private IRepository<TraineeRole> traineeRoleRepository;
        private IRepository<Designation> designationRepository;
        private IRepository<TraineeContact> traineeContactRepository;
        private IRepository<Contact> contactRepository;
        private IRepository<ContactType> contactTypeRepository;
        /// <summary>
        /// Used only to find the signed-in user's membership record by user name. The TSP filters
        /// then match that record's ProviderUserKey against provider assignments.
        /// </summary>
        private IUserService _userService;
        /// <summary>
        /// Supplies the user-to-provider assignments. The TSP filters keep the non-deleted
        /// assignments of the current user and project them to TrainingServiceProviderId.
        /// </summary>
        private IUserTrainingServiceProviderService _userTrainingServiceProviderService;
        /// <summary>
        /// Holds the cached trainee list, the faculty list and the single-trainee lookups, keyed by
        /// the constants below.
        /// </summary>
        private ICacheManager _cacheManager;
        /// <summary>
        /// Cache key for the list of trainees loaded by FindByEmail. Insert, Update and Delete
        /// clear it, and every key that starts with it, with RemoveByPattern, so the next read
        /// reloads it from the database.
        /// </summary>
        private const string All_TRAINEE_KEY = "brarerix.all.trainee";
        /// <summary>
        /// Cache key for the list of faculties loaded by GetAllFaculties.
        /// </summary>
        private const string All_FACULTY_KEY = "brarerix.all.trainee.faculty";
        /// <summary>
        /// Formatted with the trainee number, for example "T100" gives "brarerix.all.trainee.id.T100".
        /// </summary>
        private const string All_TRAINEE_BY_ID_KEY = "brarerix.all.trainee.id.{0}";
        /// <summary>
        /// Formatted with the trainee number and the birth date as yyyy-MM-dd, for example "T100"
        /// and 5 March 2001 give "brarerix.all.trainee.id.T100.dob.2001-03-05".
        /// </summary>
        private const string All_TRAINEE_BY_ID_DBO_KEY = "brarerix.all.trainee.id.{0}.dob.{1}";
        /// <summary>
        /// Backs GetAllConsultant only.
        /// </summary>
        private IRepository<CourseConsultant> courseConsultantRepository;
        /// <summary>
        /// Backs the two key-skill lookups, which filter by trainee id and apply no Deleted
        /// condition.
        /// </summary>
        private IRepository<TraineeKeySkill> traineeKeySkillrepository;

        #endregion Fields

        #region Ctor
        /// <summary>
        /// Stores each of the 22 dependencies as given, with no null checks, so a missing
        /// dependency only fails when a method that uses it runs. The parameter order differs from
        /// the field order, which matters only to code that builds the service by position.
        /// </summary>
        public TraineeService(IRepository<Trainee> traineeRepository,
           IRepository<TraineeBatch> traineeBatchRepository,
            IRepository<PersonalDetail> personalDetailRepository,
            IRepository<AdditionalInfo> additionalInfoRepository,
            IRepository<AcademicDetail> academicDetailRepository,
            IRepository<TrainingCertification> trainingCertificationRepository,
            IRepository<TraineeExperience> traineeExperienceRepository,
            IRepository<TraineeReference> traineeReferenceRepository,
            IRepository<VendorCertificate> vendorCertificateRepository,
            IRepository<TeachingEngagement> teachingEngagementRepository,
            IRepository<TraineeProject> traineeProjectRepository,
            IRepository<TraineeBankAccount> traineeBankAccountRepository,
            IRepository<TraineeRole> traineeRoleRepository,
            IRepository<Designation> designationRepository,
            IUserService userService,
            IUserTrainingServiceProviderService userTrainingServiceProviderService,
            ICacheManager cacheManager,
            IRepository<CourseConsultant> courseConsultantRepository,
            IRepository<TraineeKeySkill> traineeKeySkillrepository,
            IRepository<TraineeContact> traineeContactRepository,
            IRepository<Contact> contactRepository,
            IRepository<ContactType> contactTypeRepository)
        {
            this.traineeRepository = traineeRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.personalDetailRepository = personalDetailRepository;
            this.additionalInfoRepository = additionalInfoRepository;
            this.academicDetailRepository = academicDetailRepository;
            this.trainingCertificationRepository = trainingCertificationRepository;
            this.traineeExperienceRepository = traineeExperienceRepository;
            this.traineeReferenceRepository = traineeReferenceRepository;
            this.vendorCertificateRepository = vendorCertificateRepository;
            this.teachingEngagementRepository = teachingEngagementRepository;
            this.traineeProjectRepository = traineeProjectRepository;
            this.traineeBankAccountRepository = traineeBankAccountRepository;
            this.traineeRoleRepository = traineeRoleRepository;
            this.courseConsultantRepository = courseConsultantRepository;
            this._userService = userService;
            _userTrainingServiceProviderService = userTrainingServiceProviderService;
            _cacheManager = cacheManager;
            this.designationRepository = designationRepository;
            
            this.traineeKeySkillrepository = traineeKeySkillrepository;
            this.traineeContactRepository = traineeContactRepository;
            this.contactRepository = contactRepository;
            this.contactTypeRepository = contactTypeRepository;

        }
        #endregion Ctor

        #region Methods
        #region trainee
        /// <summary>
        /// Get all Trainees
        /// </summary>
        /// <returns></returns>
        public IQueryable<Trainee> GetAll()
        {
            // The repository query is composed here and not enumerated. The includes and the TSP
            // condition below are added to it and run when the caller enumerates the result, so
            // PersonalDetail and Designation come back with each trainee.
            var trainees = traineeRepository.GetAll();

            // Instead of including Trainee Roles here as we don't get half the details
            // lets rather call if separetly
            var t = trainees.Include(x => x.PersonalDetail).Include(x => x.Designation);

            // Users in the "TSP" role see only non-deleted trainees linked, through any batch
            // (current or not), to one of their own providers. Every other user gets the query
            // with no provider or Deleted condition added here.
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // Finds the signed-in user by name, first page of up to 100 rows, and later reads
                // userList[0]. At least one match is therefore required, and with none the index
                // throws ArgumentOutOfRangeException.
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // Get UserName from Authenticated user
                // Get TSP Id of User
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                // A trainee passes when at least one of its batches has a
                // TrainingServiceProviderId among the user's provider ids. For provider ids {5}, a
                // trainee with batches under providers 3 and 5 passes, and one with only provider
                // 3 does not.
                return t.Where(b => !b.Deleted && b.TraineeBatches.Where(y => tspIds.Contains(y.Batch.TrainingServiceProviderId)).Count() > 0);
            }
            else
            {
                // No provider restriction applies to users outside the "TSP" role.
                return t;
            }
        }


        /// <summary>
        /// Get all Faculties
        /// </summary>
        /// <returns></returns>
        public IQueryable<Trainee> GetAllFaculties()
        {
            string key = All_FACULTY_KEY;
            var query = traineeRepository.Table;
            // Keeps non-deleted trainees that hold a non-deleted "Faculty" role. Personal detail
            // and both address references are eager-loaded, so the cached objects carry them
            // without a later query.
            query = query.Include(x => x.PersonalDetail)
                .Include(x => x.PersonalDetail.ParmanentAddressRef)
                .Include(x => x.PersonalDetail.PresentAddressRef)
                .Where(x => x.TraineeRoles.Where(y => (y.RoleName == "Faculty" && !y.Deleted)).Any() && !x.Deleted);
            // The query runs only when the cache has no entry under this key, and later calls
            // reuse the stored list. Faculty changes show up only after the key is removed, and
            // this key begins with the All_TRAINEE_KEY text. AsQueryable wraps the in-memory list,
            // so filters a caller adds run in memory, not in SQL.
            return _cacheManager.Get(key, () => { return query.ToList(); }).AsQueryable();
        }
        /// <summary>
        /// Get by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Trainee GetById(int id)
        {
            // Trainees holding any of these role names are returned before the TSP check, so
            // provider users can open them whatever their batches. The roles' Deleted flags are
            // not looked at here.
            string[] traineeRoles = new string[] { "Faculty", "Consultant", "Center Manager", "Project Authority" };
            // Id 0 counts as "no trainee" and returns null without a database call.
            if (id == 0)
            {
                return null;
            }
            // First check if the user is faculty or other. If it is not trainee check for all CM and course and Consultant in DB using query
            var trainee = traineeRepository.GetById(id);
            // Null when no row has that id.
            if (trainee == null)
            {
                return null;
            }
            if(trainee.TraineeRoles.Where(x=>traineeRoles.Contains(x.RoleName)).Any())
            {
                return trainee;
            }
            // Unlike GetAll, only current batches count for TSP users. A batch flagged
            // CurrentBatch under one of the user's providers returns the trainee, and any other
            // case returns null. The trainee's Deleted flag is not checked in this method.
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // Only the users of the training service provider can view/edit the trainee.
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // Get the trainees of the training provider
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                // Check that the batch of the trainee in his TrainityServiceProvider 
                if (trainee.TraineeBatches.Where(x => tspIds.Contains(x.Batch.TrainingServiceProviderId) && x.CurrentBatch==true).Any())
                {
                    return trainee;
                }
                return null;
            }
            else
            {
                // Non-TSP users get the trainee exactly as the repository loaded it.
                return trainee;
            }
        }

        /// <summary>
        /// Get User by user id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Trainee GetByUserId(Guid id)
        {
            string[] traineeRoles = new string[] { "Faculty", "Consultant", "Center Manager", "Project Authority" };
            // First check if the user is faculty or other. If it is not trainee check for all CM and course and Consultant in DB using query
             var trainee = traineeRepository.GetAll().Where(x => x.UserId == id).FirstOrDefault();
            if(trainee == null)
            {
                return null;
            }

            // Same role bypass, TSP current-batch check and fallthrough as GetById, keyed by user
            // id instead of trainee id.
            if (trainee.TraineeRoles.Where(x => traineeRoles.Contains(x.RoleName)).Any())
            {
                return trainee;
            }

            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                // Only the users of the training service provider can view/edit the trainee.
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // Get the trainees of the training provider
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                // Check that the batch of the trainee in his TrainityServiceProvider 
                if (trainee.TraineeBatches.Where(x => tspIds.Contains(x.Batch.TrainingServiceProviderId) && x.CurrentBatch == true).Any())
                {
                    return trainee;
                }
                return null;
            }
            else
            {
                return trainee;
            }
        }

        /// <summary>
        /// Insert New trainee
        /// </summary>
        /// <param name="model"></param>
        public void Insert(Trainee model)
        {
            // A null model throws before anything is written or any cache key is touched.
            if (model == null)
            {
                throw new ArgumentNullException("Trainee");
            }
            // Clear Trainee Cache
            traineeRepository.Insert(model);

            // Cleared after the write, so the next cached lookup reads from the database rather
            // than serving a list loaded before this insert.
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }

        public void Update(Trainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Trainee");
            }
            traineeRepository.Update(model);
            // Same cache clearing as Insert, done after the repository update.
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }

        public void Delete(Trainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Trainee");
            }
            // Saves through the repository's Update rather than removing the row, then clears the
            // same cache keys as Insert and Update. Fields such as Deleted keep whatever value the
            // caller gave the model.
            traineeRepository.Update(model);
            _cacheManager.RemoveByPattern(All_TRAINEE_KEY);
        }


        /// <summary>
        /// Search Trainees
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IQueryable<Trainee> Search(Expression<Func<Trainee, bool>> predicate, bool checkTsp = true)
        {
            // The caller's predicate is applied to the eager-loaded query first, before any
            // provider condition is added on top.
            var trainees = traineeRepository.Table.Include(x => x.PersonalDetail).Include(x => x.Designation).Where(predicate);
            // Passing checkTsp as false skips the provider restriction even for TSP users. By
            // default they get the same non-deleted, any-batch filter as GetAll.
            if (HttpContext.Current.User.IsInRole("TSP") && checkTsp)
            {
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                // Get UserName from Authenticated user
                // Get TSP Id of User
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                return trainees.Where(b => !b.Deleted && b.TraineeBatches.Where(y => tspIds.Contains(y.Batch.TrainingServiceProviderId)).Count() > 0);
            }
            else
            {
                return trainees;
            }
        }

       
        public IQueryable<Trainee> GetTraineesByBatchId(int batchId)
        {
            // Inner join of trainees to their batch links on TraineeId, kept where BatchId
            // matches. A trainee with two link rows for the same batch comes back twice, and one
            // with no link row is left out.
            var q = traineeRepository.Table.Join(traineeBatchRepository.Table, trainee => trainee.Id, traineeBatch => traineeBatch.TraineeId,
            (trainee, traineeBatch) => new { trainee = trainee, traineeBatch = traineeBatch }).Where(h => h.traineeBatch.BatchId == batchId).Select(h => h.trainee);


            // Same TSP restriction as GetAll, applied to the joined result.
            if (HttpContext.Current.User.IsInRole("TSP"))
            {
                var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                return q.Where(b => !b.Deleted && b.TraineeBatches.Where(y => tspIds.Contains(y.Batch.TrainingServiceProviderId)).Count() > 0);
            }
            else
            {
                return q;
            }
        }

        public Trainee FindByEmail(string email)
        {
            email = email.ToLower();
            string key = All_TRAINEE_KEY;
            var query = traineeRepository.Table;
            query = query.Include(x => x.PersonalDetail)
                .Include(x => x.PersonalDetail.ParmanentAddressRef)
                .Include(x => x.PersonalDetail.PresentAddressRef).Include(x => x.Designation);
            // The cache entry holds every trainee the repository table returns, with personal
            // detail, both addresses and designation. The email filter runs in memory over that
            // list on each call, and the database is read only when the entry is missing.
            var trainees = _cacheManager.Get(key, () =>
            {
                return query.ToList();
            }).Where(x => !string.IsNullOrEmpty(x.Email) && x.Email.ToLower() == email);
            // When no trainee has the email, the method falls through and returns null.
            if (trainees.Any())
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                    // Check that the batch of the trainee in his TrainityServiceProvider 
                    var trainee = trainees.FirstOrDefault();
                    // TSP users get the trainee only when one of its current batches belongs to
                    // one of their providers; otherwise null, even though a match exists.
                    if (trainee.TraineeBatches.Where(x => tspIds.Contains(x.Batch.TrainingServiceProviderId) && x.CurrentBatch == true).Any())
                    {
                        return trainee;
                    }
                    return null;

                }
                else
                {
                    return trainees.FirstOrDefault();
                }
            }

            return null;
        }



        /// <summary>
        /// Find by date of birth and TraineeID (Security checks in place)
        /// </summary>
        /// <param name="traineeNo"></param>
        /// <param name="dateOfBirth"></param>
        /// <returns></returns>
        public Trainee FindByDateOfBirth(string traineeNo, DateTime dateOfBirth)
        {
            // The key holds only the date part, but the query below compares the full DateTime.
            // Calls that differ only in time of day therefore share one cache entry, holding
            // whatever the first such call found.
            string key = string.Format(All_TRAINEE_BY_ID_DBO_KEY, traineeNo, dateOfBirth.ToString("yyyy-MM-dd"));
            var trainee = _cacheManager.Get(key, () =>
                {
                    var query = traineeRepository.Table;
                    query = query.Include(x => x.PersonalDetail)
                        .Include(x => x.PersonalDetail.ParmanentAddressRef)
                        .Include(x => x.PersonalDetail.PresentAddressRef);
                    // Exact equality on DateofBirth and TraineeNo. A stored birth date with a time
                    // part matches only an argument with the same time.
                    return query.Where(x => x.PersonalDetail.DateofBirth == dateOfBirth && x.TraineeNo == traineeNo).FirstOrDefault();
                });

            // The cache entry is shared by all users, and the provider check runs after the lookup
            // on every call, so a cached trainee is still hidden from TSP users outside its
            // providers. A missing trainee gives null.
            if (trainee != null)
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                    // Check that the batch of the trainee in his TrainityServiceProvider 
                    if (trainee.TraineeBatches.Where(x => tspIds.Contains(x.Batch.TrainingServiceProviderId) && x.CurrentBatch == true).Any())
                    {
                        return trainee;
                    }
                    return null;

                }
                else
                {
                    return trainee;
                }
            }
            return null;
        }


        /// <summary>
        /// Find Trainee No (Security checks in place)
        /// </summary>
        /// <param name="traineeNo"></param>
        /// <returns></returns>
        public Trainee FindByTraineeNo(string traineeNo)
        {
            // Null or empty numbers return null before any key is built or query is run.
            if(string.IsNullOrEmpty(traineeNo))
            {
                return null;
            }
            string key = string.Format(All_TRAINEE_BY_ID_KEY, traineeNo);
            // The cached trainee is shared across users in the same way as in FindByDateOfBirth,
            // and the provider check below runs on each call.
            var trainee = _cacheManager.Get(key, () =>
            {
                var query = traineeRepository.Table;
                query = query.Include(x => x.PersonalDetail)
                    .Include(x => x.PersonalDetail.ParmanentAddressRef)
                    .Include(x => x.PersonalDetail.PresentAddressRef);
                return query.Where(x => x.TraineeNo == traineeNo).FirstOrDefault();
            });

           
            // Null when nothing matches. TSP users also get null unless a current batch of the
            // trainee belongs to one of their providers.
            if (trainee != null )
            {
                if (HttpContext.Current.User.IsInRole("TSP"))
                {
                    var userList = _userService.FindByUserName(HttpContext.Current.User.Identity.Name, 1, 100).ToList();
                    var tspIds = HttpContext.Current.User.IsInRole("TSP") ? _userTrainingServiceProviderService.GetAll().Where(utsp => utsp.Deleted == false && utsp.UserId == (Guid)userList[0].ProviderUserKey).Select(utsp => utsp.TrainingServiceProviderId) : new int[] { 0 };
                    // Check that the batch of the trainee in his TrainityServiceProvider 
                    if (trainee.TraineeBatches.Where(x => tspIds.Contains(x.Batch.TrainingServiceProviderId) && x.CurrentBatch == true).Any())
                    {
                        return trainee;
                    }
                    return null;

                }
                else
                {
                    return trainee;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Get trainee role by its name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public TraineeRole GetTraineeRoleByRoleName(string name)
        {

            // Returns the first role row whose RoleName equals name, or null. No Deleted condition
            // is applied, so a deleted role row can be returned.
            return traineeRoleRepository.Search(x=>x.RoleName == name).FirstOrDefault();
        }

        #endregion trainee
        #region personalDetail

        public IQueryable<PersonalDetail> GetAllPersonalDetail()
        {
            // No Deleted filter is added here, unlike the child-record GetAll methods further
            // down.
            return personalDetailRepository.GetAll();
        }

        public PersonalDetail GetByIdPersonalDetail(int id)
        {
            // Id 0 returns null without a query. Every GetById method in this class except
            // TraineeContactGetById has this guard.
            if (id == 0)
            {
                return null;
            }
            return personalDetailRepository.GetById(id);
        }

        public void InsertPersonalDetail(PersonalDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PersonalDetail");
            }
            // Stamped in UTC on every insert and update, replacing any value the caller set.
            model.ModifiedDate = DateTime.UtcNow;
            personalDetailRepository.Insert(model);
        }

        public void UpdatePersonalDetail(PersonalDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PersonalDetail");
            }
            model.ModifiedDate = DateTime.UtcNow;
            personalDetailRepository.Update(model);
        }


        public void DeletePersonalDetail(PersonalDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PersonalDetail");
            }

            // Writes the model through Update. Unlike the other child-record deletes, it sets
            // neither Deleted nor DeleteDate itself.
            personalDetailRepository.Update(model);
        }

        public List<PersonalDetail> SearchPersonalDetail(Expression<Func<PersonalDetail, bool>> predicate)
        {
            // Runs the predicate and builds the list at once, without excluding deleted rows.
            return personalDetailRepository.Search(predicate).ToList();
        }

        #endregion personalDetail

        #region additionalInfo
        public IQueryable<AdditionalInfo> GetAllAdditionalInfo()
        {
            // Excludes soft-deleted rows. Every GetAll method from here through the traineeProject
            // region follows the same pattern and returns a query the caller can extend.
            return additionalInfoRepository.Search(x => !x.Deleted);
        }

        public AdditionalInfo GetByIdAdditionalInfo(int id)
        {
            if (id == 0)
            {
                return null;
            }
            // Reads by id with no Deleted check, so a soft-deleted row is still returned.
            return additionalInfoRepository.GetById(id);
        }

        public void InsertAdditionalInfo(AdditionalInfo model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AdditionalInfo");
            }
            additionalInfoRepository.Insert(model);
        }

        public void UpdateAdditionalInfo(AdditionalInfo model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AdditionalInfo");
            }
            additionalInfoRepository.Update(model);
        }

        public void DeleteAdditionalInfo(AdditionalInfo model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AdditionalInfo");
            }
            // Soft delete: the row stays in the table, flagged and stamped with the UTC deletion
            // time, and is saved through Update. The GetAll method of this region then skips it.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            additionalInfoRepository.Update(model);
        }

        public List<AdditionalInfo> SearchAdditionalInfo(Expression<Func<AdditionalInfo, bool>> predicate)
        {
            // Unlike the other child-record searches below, this one adds no Deleted filter to the
            // caller's predicate.
            return additionalInfoRepository.Search(predicate).ToList();
        }

        #endregion additionalInfo

        #region academicDetail
        public IQueryable<AcademicDetail> GetAllAcademicDetail()
        {
            return academicDetailRepository.Search(x => !x.Deleted);
        }

        public AcademicDetail GetByIdAcademicDetail(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return academicDetailRepository.GetById(id);
        }

        public void InsertAcademicDetail(AcademicDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AcademicDetail");
            }
            academicDetailRepository.Insert(model);
        }

        public void UpdateAcademicDetail(AcademicDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AcademicDetail");
            }
            academicDetailRepository.Update(model);
        }

        public void DeleteAcademicDetail(AcademicDetail model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AcademicDetail");
            }
            // Same soft-delete steps as DeleteAdditionalInfo.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            academicDetailRepository.Update(model);
        }

        public List<AcademicDetail> SearchAcademicDetail(Expression<Func<AcademicDetail, bool>> predicate)
        {

            // The caller's predicate runs first and soft-deleted rows are removed after it. A
            // predicate that matches only deleted rows therefore yields an empty list.
            return academicDetailRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }
        #endregion academicDetail

        #region trainingCertification
        public IQueryable<TrainingCertification> GetAllTrainingCertification()
        {
            return trainingCertificationRepository.Search(x => !x.Deleted);
        }

        public TrainingCertification GetByIdTrainingCertification(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return trainingCertificationRepository.GetById(id);
        }

        public void InsertTrainingCertification(TrainingCertification model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TrainingCertification");
            }
            trainingCertificationRepository.Insert(model);
        }

        public void UpdateTrainingCertification(TrainingCertification model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TrainingCertification");
            }
            trainingCertificationRepository.Update(model);
        }

        public void DeleteTrainingCertification(TrainingCertification model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TrainingCertification");
            }
            // Soft delete, saved through Update like the other child records.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            trainingCertificationRepository.Update(model);
        }


        public List<TrainingCertification> SearchTrainingCertification(Expression<Func<TrainingCertification, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return trainingCertificationRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }
        #endregion trainingCertification

        #region traineeExperience
        public IQueryable<TraineeExperience> GetAllTraineeExperience()
        {
            return traineeExperienceRepository.Search(x => !x.Deleted);
        }

        public TraineeExperience GetByIdTraineeExperience(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return traineeExperienceRepository.GetById(id);
        }

       

        public void InsertTraineeExperience(TraineeExperience model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeExperience");
            }
            traineeExperienceRepository.Insert(model);
        }

        public void UpdateTraineeExperience(TraineeExperience model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeExperience");
            }
            traineeExperienceRepository.Update(model);
        }

        public void DeleteTraineeExperience(TraineeExperience model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeExperience");
            }
            // Soft delete with a UTC DeleteDate.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            traineeExperienceRepository.Update(model);
        }

        public List<TraineeExperience> SearchTraineeExperience(Expression<Func<TraineeExperience, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return traineeExperienceRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }

        #endregion traineeExperience

        #region traineeReference
        public IQueryable<TraineeReference> GetAllTraineeReference()
        {
            return traineeReferenceRepository.Search(x => !x.Deleted);
        }

        public TraineeReference GetByIdTraineeReference(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return traineeReferenceRepository.GetById(id);
        }

        public void InsertTraineeReference(TraineeReference model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeReference");
            }
            traineeReferenceRepository.Insert(model);
        }

        public void UpdateTraineeReference(TraineeReference model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeReference");
            }
            traineeReferenceRepository.Update(model);
        }

        public void DeleteTraineeReference(TraineeReference model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeReference");
            }
            // Soft delete with a UTC DeleteDate.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            traineeReferenceRepository.Update(model);
        }

        public List<TraineeReference> SearchTraineeReference(Expression<Func<TraineeReference, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return traineeReferenceRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }

        #endregion traineeReference

        #region vendorCertification


        public IQueryable<VendorCertificate> GetAllVendorCertificate()
        {
            return vendorCertificateRepository.Search(x => !x.Deleted);
        }

        public VendorCertificate GetByIdVendorCertificate(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return vendorCertificateRepository.GetById(id);
        }

        public void InsertVendorCertificate(VendorCertificate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("VendorCertificate");
            }
            vendorCertificateRepository.Insert(model);
        }

        public void UpdateVendorCertificate(VendorCertificate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("VendorCertificate");
            }
            vendorCertificateRepository.Update(model);
        }

        public void DeleteVendorCertificate(VendorCertificate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("VendorCertificate");
            }
            // Soft delete with a UTC DeleteDate.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            vendorCertificateRepository.Update(model);
        }

        public List<VendorCertificate> SearchVendorCertificate(Expression<Func<VendorCertificate, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return vendorCertificateRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }
        #endregion vendorCertification

        #region teachingEngagement

        public IQueryable<TeachingEngagement> GetAllTeachingEngagement()
        {
            return teachingEngagementRepository.Search(x => !x.Deleted);
        }

        public TeachingEngagement GetByIdTeachingEngagement(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return teachingEngagementRepository.GetById(id);
        }

        public void InsertTeachingEngagement(TeachingEngagement model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TeachingEngagement");
            }
            teachingEngagementRepository.Insert(model);
        }

        public void UpdateTeachingEngagement(TeachingEngagement model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TeachingEngagement");
            }
            teachingEngagementRepository.Update(model);
        }

        public void DeleteTeachingEngagement(TeachingEngagement model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AcademicDetail");
            }
            // Soft delete with a UTC DeleteDate.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            teachingEngagementRepository.Update(model);
        }

        public List<TeachingEngagement> SearchTeachingEngagement(Expression<Func<TeachingEngagement, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return teachingEngagementRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }
        #endregion teachingEngagement

        #region traineeProject
        public IQueryable<TraineeProject> GetAllTraineeProject()
        {
            return traineeProjectRepository.Search(x => !x.Deleted);
        }

        public TraineeProject GetByIdTraineeProject(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return traineeProjectRepository.GetById(id);
        }

        public void InsertTraineeProject(TraineeProject model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeProject");
            }
            traineeProjectRepository.Insert(model);
        }

        public void UpdateTraineeProject(TraineeProject model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeProject");
            }
            traineeProjectRepository.Update(model);
        }

        public void DeleteTraineeProject(TraineeProject model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeProject");
            }
            // Soft delete with a UTC DeleteDate.
            model.Deleted = true;
            model.DeleteDate = DateTime.UtcNow;
            traineeProjectRepository.Update(model);
        }

        public List<TraineeProject> SearchTraineeProject(Expression<Func<TraineeProject, bool>> predicate)
        {
            // Deleted rows are dropped after the caller's predicate.
            return traineeProjectRepository.Search(predicate).Where(x => !x.Deleted).ToList();
        }

        #endregion traineeProject

        #region traineeBank
        /// <summary>
        /// Get all Trainee Bank Account
        /// </summary>
        /// <returns></returns>
        public IQueryable<TraineeBankAccount> GetAllBankAccount()
        {
            // Returns all bank-account rows, with no Deleted condition added.
            return traineeBankAccountRepository.GetAll();
        }
        /// <summary>
        /// Get Trainee Bank account by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TraineeBankAccount GetByIdBankAccount(int id)
        {
            if(id == 0)
            {
                return null;
            }
            return traineeBankAccountRepository.GetById(id);
        }



        /// <summary>
        /// Insert Bank Account
        /// </summary>
        /// <param name="model"></param>
        public void InsertBankAccount(TraineeBankAccount model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeBankAccount");
            }
            traineeBankAccountRepository.Insert(model);
        }

        public void UpdateBankAccount(TraineeBankAccount model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeBankAccount");
            }
            traineeBankAccountRepository.Update(model);
        }

        public void DeleteBankAccount(TraineeBankAccount model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeBankAccount");
            }
            // Hard delete: the row is removed through the repository's Delete, not flagged, and no
            // cache key is cleared.
            traineeBankAccountRepository.Delete(model);
        }

        /// <summary>
        /// Search Trainee Bank Accounts
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IQueryable<TraineeBankAccount> SearchBankAccount(Expression<Func<TraineeBankAccount, bool>> predicate)
        {
            // Returns a composable query rather than a list, so the caller decides when it runs.
            // No Deleted filter is added.
            return traineeBankAccountRepository.Search(predicate);
        }




        #endregion traineeBank

        #region Consultant
        // Get All Consultant

        public IQueryable<CourseConsultant> GetAllConsultant()
        {
            // Returns consultants with no filter or eager loading added.
            return courseConsultantRepository.GetAll();
        }
        #endregion
        #region Designation
        public void AddDesignation(Designation entity)
        {
            // entity.Name must not be null. Surrounding spaces are trimmed before matching, so "
            // Manager " is looked up as "Manager".
            string designation = entity.Name.Trim();
            var designations = designationRepository.Table.Where(x => x.Name == designation);
            // When a designation with that name exists, nothing is inserted. The entity takes the
            // stored row's Id instead, so an existing "Manager" with Id 7 leaves entity.Id as 7
            // for the caller to link to.
            if (designations.Any())
            {
                // This is a second query after Any, reading the first matching row.
                var existing = designations.FirstOrDefault();
                entity.Id = existing.Id; //set to the Id saved in database
            }
            else
            {
                // A new designation is stored with the trimmed name, so later lookups of the same
                // text with spaces around it find this row.
                entity.Name = designation;
                designationRepository.Insert(entity);
            }
        } 

        public IQueryable<Designation> GetDesignationByKey(string key)
        {
            // Substring match on Name, so the key "ger" returns both "Manager" and "Senior
            // Manager".
            return designationRepository.Table.Where(x => x.Name.Contains(key));
        }
        #endregion

        #region TraineeKeySkill
        /// <summary>
        /// Get TraineeKeySkill List based on Specified Trainee
        /// </summary>
        /// <param name="traineeId"></param>
        /// <returns></returns>
        public List<TraineeKeySkill> GetTraineeKeySkillsByTraineeId(int traineeId)
        {
            // Returns all key skills of one trainee as a list, run immediately, with no Deleted
            // condition.
            return traineeKeySkillrepository.Table.Where(x => x.TraineeId == traineeId).ToList();
        }

        /// <summary>
        /// Get TraineeKeySkill Recoed By Specified Id.
        /// </summary>
        /// <param name="traineeId"></param>
        /// <returns></returns>
        public List<TraineeKeySkill> GetTraineeKeySkillsByTraineeIds(int[] traineeId)
        {
            // Matches any id in the array. An empty array gives an empty list.
            return traineeKeySkillrepository.Table.Where(x => traineeId.Contains(x.TraineeId)).ToList();
        }

        #endregion
        #region ContactType
        public IQueryable<ContactType> ContactTypeGetAll()
        {
            // Returns all contact types with no filter.
            return contactTypeRepository.GetAll();
        }
        #endregion

        #region Contact
        public IQueryable<Contact> ContactGetAll()
        {
            var contacts = contactRepository.GetAll();
            // Eager-loads each contact's ContactType, so it is available without a further query
            // per contact.
            return contacts.Include(x => x.ContactType);
        }

        public void ContactInsert(Contact model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Contact");
            }
            // This region offers only reads and inserts for contacts.
            contactRepository.Insert(model);
        }

        #endregion
        #region Trainee Contact
        public IQueryable<TraineeContact> TraineeContactGetAll()
        {
            var contacts = traineeContactRepository.GetAll();
            // Loads the linked Contact and its ContactType together with each trainee contact.
            return contacts.Include(x => x.Contact).Include(x => x.Contact.ContactType);
        }

        public void TraineeContactInsert(TraineeContact model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeContact");
            }
            traineeContactRepository.Insert(model);
        }

        public void TraineeContactUpdate(TraineeContact model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeContact");
            }
            traineeContactRepository.Update(model);
        }

        public void TraineeContactDelete(TraineeContact model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("TraineeContact");
            }
            // Hard delete through the repository. This method makes no separate call for the
            // linked Contact row.
            traineeContactRepository.Delete(model);
        }

        public TraineeContact TraineeContactGetById(int id)
        {
            // Unlike the other GetById methods, there is no guard for id 0, so every call goes to
            // the repository.
            return traineeContactRepository.GetById(id);
        }

        #endregion
        #endregion Methods
    }
}
