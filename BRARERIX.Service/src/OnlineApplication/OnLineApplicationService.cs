/*
 * Serves the online application feature. Candidate records come from the base repository's Table,
 * while separate repositories supply education boards, application serials, subjects, training
 * zones and examination results. Query methods return IQueryable, so filters and includes added by
 * callers run together when the result is enumerated. Inserts go through repositories, SMS records
 * go to the injected SMS service, and the round analysis runs a stored procedure through the
 * shared database context with parameters built by the data provider.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.Data;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Entity.Transaction;
using BRARERIX.Service.ExternalService;
using System.Data;
using System.Data.SqlClient;

namespace BRARERIX.Service.OnlineApplication
{
    public class OnLineApplicationService : RepositoryService<CandidateInformation>, IOnLineApplicationService
    {
        private IRepository<EducationBoard> _educationBoardRepository;
        private IRepository<ApplicationSerial> _applicationSerialRepository;
        private IRepository<CandidateSubject> _candidateSubjectRepository;
        private IRepository<TrainingZone> _trainingZoneRepository;
        private IRepository<ExaminationResult> _examinationResultRepository;
        private ISmsService smsService;
        private IDbContext _dbContext;
        private IDataProvider _dataProvider;
        /// <summary>
        /// The same dbContext goes to the base class, which supplies Table for
        /// CandidateInformation, and is kept in _dbContext for stored procedure calls.
        /// </summary>
        public OnLineApplicationService(IDbContext dbContext,
            IRepository<EducationBoard> educationBoardRepository,
            IRepository<ApplicationSerial> applicationSerialRepository,
            IRepository<CandidateSubject> candidateSubjectRepository,
            IRepository<TrainingZone> trainingZoneRepository,
            IRepository<ExaminationResult> examinationResultRepository,
            IDataProvider dataProvider,
            ISmsService smsService)
            : base(dbContext)
        {
            this._educationBoardRepository = educationBoardRepository;
            this._applicationSerialRepository = applicationSerialRepository;
            _dbContext = dbContext;
            _dataProvider = dataProvider;
            _candidateSubjectRepository = candidateSubjectRepository;
            _trainingZoneRepository = trainingZoneRepository;
            _examinationResultRepository = examinationResultRepository;

            this.smsService = smsService;
        }
        public void InsertSms(SmsTransaction model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("SmsTransaction");
            }
            smsService.Insert(model);
        }
        public IQueryable<EducationBoard> GetAllBoard()
        {
            return _educationBoardRepository.Table;
        }
        public HashSet<string> DuplicatePhoneNos(int id)
        {
            // Each phone is keyed by its last 11 characters, so "+8801711000000" (14 characters)
            // becomes Substring(3, 11) = "01711000000" and groups with the same number stored
            // without a prefix. Only keys shared by two or more rows survive, and this covers all
            // rounds, deleted rows included.
            var phoneNos = Table
                                .GroupBy(candidatesInfo => new
                                {
                                    //...Substring removes prefix '+88'
                                    ContactPhoneNumber = candidatesInfo.ContactPhoneNumber.Substring(candidatesInfo.ContactPhoneNumber.Length - 11, 11)
                                })
                                .Where(grouping =>
                                    grouping.Count() > 1
                                )
                               .Select(
                                x => new
                                {
                                    x.Key.ContactPhoneNumber,
                                    Count = x.Count()
                                }
                                ).Select(x => x.ContactPhoneNumber);
            // The HashSet lets callers test a normalized 11-character number for duplication in
            // constant time.
            return new HashSet<string>(phoneNos);
        }
        public void GenerateSerial(ApplicationSerial entity)
        {
            // The entity is inserted exactly as given; no serial value is computed here.
            this._applicationSerialRepository.Insert(entity);
        }

        public IList<ApplicationAnalysis> GetGeneralAnalysis(int roundId, int ToRoundId)
        {
            // These names are bound to the OnlineApplication_Analysis procedure's parameters, and
            // the two ids give the range of rounds the analysis covers.
            var roundIdFromParam = _dataProvider.GetInt32Parameter("RoundIdFrom", roundId);
            var roundIdToParam = _dataProvider.GetInt32Parameter("RoundIdTo", ToRoundId);

            return _dbContext.ExecuteStoredProcedureList<ApplicationAnalysis>("OnlineApplication_Analysis", roundIdFromParam, roundIdToParam);
        }

        public IQueryable<TrainingZone> GetAllTrainingZones()
        {
            // Soft-deleted zones are excluded, and District is eager-loaded so each zone's
            // district is available without a second query.
            return _trainingZoneRepository.Table
                .Include(x => x.District)
                .Where(x => x.Deleted == false);
        }
        public IQueryable<CandidateSubject> GetAllCandidateSubjects()
        {
            return _candidateSubjectRepository.Table;
        }
        public void AddCandidateSubject(CandidateSubject entity)
        {
            // The lookup uses the trimmed name, and a new subject is inserted with it.
            var subject = entity.Subject.Trim();
            var subSet = _candidateSubjectRepository.Table.Where(x => x.Subject == subject);
            // If the trimmed name already exists, the entity takes that row's Id and nothing is
            // inserted, so entity.Id is usable either way. For example, " Physics " reuses an
            // existing "Physics" row. A null Subject throws at Trim.
            if (subSet.Any())
            {
                var existing = subSet.FirstOrDefault();
                entity.Id = existing.Id;
                return;
            }
            entity.Subject = subject;
            _candidateSubjectRepository.Insert(entity);
        }

        public IQueryable<CandidateInformation> GetAllCandidateListByRound(int roundId)
        {
            // Excludes soft-deleted candidates, unlike GetCandidateListByRound, which returns
            // every row for the round.
            return Table.Where(x => x.RoundId == roundId && !x.Deleted);
        }
        public IQueryable<CandidateInformation> GetCandidateListByRound(int roundId)
        {
            return Table.Where(x => x.RoundId == roundId);
        }

        public IQueryable<ExaminationResult> GetAllExaminationResultsByRound(int roundId, bool include = false)
        {
            var query = _examinationResultRepository.Table;

            // Only EducationBoard is eager-loaded here. The round filter below reaches the
            // candidate through the navigation property whether or not include is set.
            if (include)
            {
                query = query
                        .Include(x => x.EducationBoard);
            }

            query = query.Where(x => x.CandidateInformation.RoundId == roundId);
            return query;
        }

        public IQueryable<ExaminationResult> GetAllExaminationResultsByCandidateId(int id, bool include)
        {
            var query = _examinationResultRepository.Table;

            // With include, the candidate, subject and board are all loaded alongside each result.
            // Without it, only the result rows come back.
            if (include)
            {
                query = query
                        .Include(x => x.CandidateInformation)
                        .Include(x => x.CandidateSubject)
                        .Include(x => x.EducationBoard);
            }

            query = query.Where(x => x.CandidateInformationId == id);
            return query;
        }
    }
}
