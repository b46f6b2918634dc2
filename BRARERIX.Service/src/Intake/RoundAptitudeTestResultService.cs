/*
 * Manages aptitude test results for each round and finds which results in a round have not yet
 * produced an interview candidate. Reads can optionally eager-load each result's candidate
 * information. Search builds on GetAll, so the same include choice carries into filtered queries.
 * Writes take one result or a list and reject null with ArgumentNullException before handing off
 * to the results repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.Intake
{
    public class RoundAptitudeTestResultService : IRoundAptitudeTestResultService
    {
        private IRepository<RoundAptitudeTestResult> _roundAptitudeTestResultRepository;
        private IRepository<IntakeInterivewCandidate> _intakeInterivewCandidateRepository;
        public RoundAptitudeTestResultService(IRepository<RoundAptitudeTestResult> roundAptitudeTestResultRepository, IRepository<IntakeInterivewCandidate> intakeInterivewCandidateRepository)
        {
            _roundAptitudeTestResultRepository = roundAptitudeTestResultRepository;
            _intakeInterivewCandidateRepository = intakeInterivewCandidateRepository;
        }

        #region IRoundAptitudeTestResult Members

         /// <summary>
        /// Gets the list of all RoundAptitudeTestResult...
        /// </summary>
        public IQueryable<RoundAptitudeTestResult> GetAll(bool include = false)
        {
            var query = _roundAptitudeTestResultRepository.Table;
            // With include true, Entity Framework's Include loads each result's
            // CandidateInformation in the same query. With false, the bare table query is
            // returned.
            if (include)
            {
                query = query
                    .Include(x => x.CandidateInformation);

            }
            return query;
        }

        /// <summary>
        /// Gets the list of all RoundAptitudeTestResult...
        /// </summary>
        public IQueryable<RoundAptitudeTestResult> GetNonDuplcateCandidates(int roundId, bool include = false)
        {
            var query = _roundAptitudeTestResultRepository.Table;
            if (include)
            {
                query = query
                    .Include(x => x.CandidateInformation);

            }
            // Keeps only results whose RoundId equals roundId and which have no interview
            // candidate, in their IntakeInterivewCandidates collection, linked to a test result
            // with the same ApplicantId and the same round. For roundId 3, a result for applicant
            // 7 is kept only while none of its interview candidates points to a round-3 result of
            // applicant 7. Results from other rounds are dropped.
            query = query.Where(x => x.RoundId == roundId && !x.IntakeInterivewCandidates.Where(y=>y.RoundAptitudeTestResult.ApplicantId==x.ApplicantId && y.RoundAptitudeTestResult.RoundId==roundId).Any());

            return query;
        }

        /// <summary>
        /// Gets the RoundAptitudeTestResult by its id.
        /// </summary>
        public RoundAptitudeTestResult GetById(int id)
        {
            // Zero returns null with no repository call.
            if (id == 0)
            {
                return null;
            }
            return _roundAptitudeTestResultRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the RoundAptitudeTestResult...
        /// </summary>
        public void Insert(RoundAptitudeTestResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAptitudeTestResult");
            }

            _roundAptitudeTestResultRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the RoundAptitudeTestResult...
        /// </summary>
        public void Insert(List<RoundAptitudeTestResult> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAptitudeTestResult");
            }

            // The whole list is inserted in one repository call. Only a null list is rejected
            // here.
            _roundAptitudeTestResultRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all RoundAptitudeTestResult matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<RoundAptitudeTestResult> Search(Expression<Func<RoundAptitudeTestResult, bool>> predicate, bool include = false)
        {
            // A null predicate returns GetAll with the same include setting. Otherwise the
            // predicate is added to that query, so the eager loading applies to filtered results
            // too.
            if (predicate == null)
            {
                return GetAll(include);
            }
            return GetAll(include).Where(predicate);
        }

        /// <summary>
        /// Updates the RoundAptitudeTestResult...
        /// </summary>
        public void Update(RoundAptitudeTestResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAptitudeTestResult");
            }

            _roundAptitudeTestResultRepository.Update(model);
        }

        /// <summary>
        /// Deletes the RoundAptitudeTestResult...
        /// </summary>
        public void Delete(RoundAptitudeTestResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAptitudeTestResult");
            }

            _roundAptitudeTestResultRepository.Delete(model);
        }
        #endregion
    }
}
