/*
 * Extends the generic IRepository for CandidateInformation with application tasks. These cover SMS
 * logging, board, zone and subject lookups, duplicate phone detection, serial generation, analysis
 * across a range of rounds, and round- or candidate-scoped candidate and examination result
 * queries.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BRARERIX.Entity.OnlineApplication;
using BRARERIX.Entity;
using System.Linq.Expressions;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Common;

namespace BRARERIX.Service.OnlineApplication
{
    public interface IOnLineApplicationService : IRepository<CandidateInformation>
    {
        void InsertSms(SmsTransaction model);
        IQueryable<EducationBoard> GetAllBoard();
        /// <summary>
        /// Returns a HashSet, so each phone number appears once however many records share it.
        /// </summary>
        HashSet<string> DuplicatePhoneNos(int id);
        void GenerateSerial(ApplicationSerial entity);
        /// <summary>
        /// Takes a start round id and an end round id, and returns an in-memory list rather than a
        /// composable query.
        /// </summary>
        IList<ApplicationAnalysis> GetGeneralAnalysis(int roundId,int ToRoundId);
        IQueryable<TrainingZone> GetAllTrainingZones();
        IQueryable<CandidateSubject> GetAllCandidateSubjects();
        void AddCandidateSubject(CandidateSubject entity);

        /// <summary>
        /// This method and GetCandidateListByRound share one signature. The interface does not say
        /// how their results differ.
        /// </summary>
        IQueryable<CandidateInformation> GetAllCandidateListByRound(int roundId);
        IQueryable<CandidateInformation> GetCandidateListByRound(int roundId);
        IQueryable<ExaminationResult> GetAllExaminationResultsByRound(int roundId, bool include = false);
        /// <summary>
        /// The include flag has no default here, unlike on the round-based query above.
        /// </summary>
        IQueryable<ExaminationResult> GetAllExaminationResultsByCandidateId(int id, bool include);
    }
}
