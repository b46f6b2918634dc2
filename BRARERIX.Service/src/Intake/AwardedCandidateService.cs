/*
 * Serves awarded-candidate records with null checks before insert, update and delete, zero ids
 * answered with null, and IQueryable results so filtering and paging stay in the database. Its one
 * specialised lookup walks from an award back through the interview result, the interview
 * candidate and the aptitude-test result to find the award belonging to an applicant.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public class AwardedCandidateService : IAwardedCandidateService
    {
        private readonly IRepository<AwardedCandidate> _awardedCandidateRepository;

        public AwardedCandidateService(IRepository<AwardedCandidate> awardedCandidateRepository)
        {
            _awardedCandidateRepository = awardedCandidateRepository;
        }

        public void Delete(AwardedCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AwardedCandidate");
            }
            _awardedCandidateRepository.Delete(model);
        }

        public IQueryable<AwardedCandidate> GetAll(bool include = false)
        {
            var data = _awardedCandidateRepository.Table;
            if (include)
            {
                // Loads the whole chain from award to interview result, interview candidate,
                // aptitude result and its candidate, plus the award slot and its schedule, so
                // callers can read any of them without further queries.
                data = data.Include(x => x.InterviewCandidateResult)
                    .Include(x => x.RoundAwardCandidateSlot)
                    .Include(x => x.InterviewCandidateResult.IntakeInterivewCandidate)
                    .Include(x => x.InterviewCandidateResult.IntakeInterivewCandidate.RoundAptitudeTestResult)
                    .Include(x => x.InterviewCandidateResult.IntakeInterivewCandidate.RoundIntakeInterviewSchedule)
                    .Include(x => x.InterviewCandidateResult.IntakeInterivewCandidate.RoundAptitudeTestResult.CandidateInformation)
                    .Include(x => x.RoundAwardCandidateSlot.RoundAwardSchedule);
            }
            return data;
        }

        public AwardedCandidate GetAwardedCandidateByCandidateId(int id)
        {
            if (id == 0)
            {
                return null;
            }
            // Matches on the applicant id stored three navigations away. Without ordering, if
            // several awards match, whichever row the database returns first is used; no match
            // gives null.
            return _awardedCandidateRepository.Table.Where(x => x.InterviewCandidateResult.IntakeInterivewCandidate.RoundAptitudeTestResult.ApplicantId == id).FirstOrDefault();
        }

        public AwardedCandidate GetById(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return _awardedCandidateRepository.GetById(id);
        }

        public void Insert(AwardedCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AwardedCandidate");
            }
            _awardedCandidateRepository.Insert(model);
        }
        /// <summary>
        /// Takes a List, not any sequence; only a null list is refused, and an empty one is passed
        /// on.
        /// </summary>
        public void Insert(System.Collections.Generic.List<AwardedCandidate> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AwardedCandidate");
            }
            _awardedCandidateRepository.Insert(model);
        }
        public IQueryable<AwardedCandidate> Search(Expression<Func<AwardedCandidate, bool>> predicate)
        {
            // A null predicate falls back to every row rather than reaching the repository's
            // Search.
            return predicate == null ? _awardedCandidateRepository.GetAll() : _awardedCandidateRepository.Search(predicate);
        }

        public void Update(AwardedCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AwardedCandidate");
            }
            _awardedCandidateRepository.Update(model);
        }
    }
}
