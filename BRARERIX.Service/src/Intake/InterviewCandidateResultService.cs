/*
 * Manages interview results and reads the interview-candidate records they point to, using two
 * repositories injected together. Result queries can optionally eager-load the chain from result
 * to interview candidate, its aptitude test result, its interview schedule and the candidate
 * information. With that data loaded, callers need no extra lookups. Helper checks answer whether
 * an applicant reached the interview stage and whether a result already exists for a candidate.
 * Writes reject a null argument and otherwise go to the result repository.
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
    public class InterviewCandidateResultService : IInterviewCandidateResultService
    {
        private IRepository<InterviewCandidateResult> _interviewCandidateResultRepository;
        /// <summary>
        /// This second repository is used only for reads: the candidate listing, the lookup by
        /// applicant and IsInterviewee.
        /// </summary>
        private IRepository<IntakeInterivewCandidate> _intakeInterivewCandidateRepository;
        public InterviewCandidateResultService(IRepository<InterviewCandidateResult> interviewCandidateResultRepository, IRepository<IntakeInterivewCandidate> intakeInterivewCandidateRepository)
        {
            _interviewCandidateResultRepository = interviewCandidateResultRepository;
            _intakeInterivewCandidateRepository=intakeInterivewCandidateRepository;
        }

        #region IInterviewCandidateResult Members

         /// <summary>
        /// Gets the list of all InterviewCandidateResult...
        /// </summary>
        public IQueryable<InterviewCandidateResult> GetAll(bool include = false)
        {
            var query = _interviewCandidateResultRepository.Table;
            // With include false, the bare table query is returned. With true, Entity Framework's
            // Include adds each navigation path so the related rows load in the same query, and
            // the deepest path also brings its intermediate objects.
            if (include)
            {
                query = query
                    .Include(x => x.IntakeInterivewCandidate)
                    .Include(x => x.IntakeInterivewCandidate.RoundAptitudeTestResult)
                    .Include(x => x.IntakeInterivewCandidate.RoundIntakeInterviewSchedule)
                    .Include(x => x.IntakeInterivewCandidate.RoundAptitudeTestResult.CandidateInformation);

            }
            return query;
        }

        /// <summary>
        /// Gets the InterviewCandidateResult by its id.
        /// </summary>
        public InterviewCandidateResult GetById(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return _interviewCandidateResultRepository.GetById(id);
        }



        /// <summary>
        /// Gets the list of all IntakeInterivewCandidate...
        /// </summary>
        public IQueryable<IntakeInterivewCandidate> GetIntakeInterivewCandidateGetAll(bool include = false)
        {
            var query = _intakeInterivewCandidateRepository.Table;
            // When include is true, this loads each candidate's interview schedule and aptitude
            // test result. The candidate information behind the test result is not included here.
            if (include)
            {
                query = query
                    .Include(x => x.RoundIntakeInterviewSchedule)
                    .Include(x => x.RoundAptitudeTestResult);
                
            }
            return query;
        }

        /// <summary>
        /// Gets the IntakeInterivewCandidate by candidate id.
        /// </summary>
        public IntakeInterivewCandidate GetIntakeInterivewCandidateByCandidateId(int id)
        {
            if (id == 0)
            {
                return null;
            }
            // Matches on the ApplicantId stored on the linked aptitude test result, not on the
            // candidate row's own id. With no match the result is null. With several matches the
            // first row returned is used, since no ordering is applied.
            return _intakeInterivewCandidateRepository.Table.Where(x => x.RoundAptitudeTestResult.ApplicantId == id).FirstOrDefault();
        }

        /// <summary>
        /// Inserts the InterviewCandidateResult...
        /// </summary>
        public void Insert(InterviewCandidateResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("InterviewCandidateResult");
            }

            _interviewCandidateResultRepository.Insert(model);
        }

       

        /// <summary>
        /// Updates the InterviewCandidateResult...
        /// </summary>
        public void Update(InterviewCandidateResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("InterviewCandidateResult");
            }

            _interviewCandidateResultRepository.Update(model);
        }


         /// <summary>
        /// Updates the InterviewCandidateResult...
        /// </summary>
        public void Update(List<InterviewCandidateResult> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("InterviewCandidateResult");
            }

            _interviewCandidateResultRepository.Update(model);
        }

        /// <summary>
        /// Deletes the InterviewCandidateResult...
        /// </summary>
        public void Delete(InterviewCandidateResult model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("InterviewCandidateResult");
            }

            _interviewCandidateResultRepository.Delete(model);
        }

        /// <summary>
        /// Gets the list of all InterviewCandidateResult matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<InterviewCandidateResult> Search(Expression<Func<InterviewCandidateResult, bool>> predicate)
        {
            // A null predicate returns all results. Otherwise the predicate is added as a Where
            // clause, without the eager loading that GetAll can add.
            if (predicate == null)
            {
                return _interviewCandidateResultRepository.GetAll();
            }
            return _interviewCandidateResultRepository.GetAll().Where(predicate);
        }

        /// <summary>
        /// Checks if the applicant is an interview candidate.
        /// </summary> 
        public bool IsInterviewee(int id)
        {
            // Zero is treated as no applicant and answers false without a query.
            if (id == 0)
            {
                return false;
            }
            // Matching candidate rows are loaded into a list and counted. A count above zero means
            // the applicant, matched through the test result's ApplicantId, has an interview
            // candidate entry.
            if (_intakeInterivewCandidateRepository.Table.Where(x => x.RoundAptitudeTestResult.ApplicantId==id).ToList().Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if Entry already Exist in the InterviewCandidateResult table
        /// </summary>         
          public bool AlreadyExist(int id)
        {
            if (id == 0)
            {
                return false;
            }
            // The id is compared with the Id of the candidate information reached through the
            // interview candidate and its aptitude test result. So this method takes a candidate
            // information id, whereas IsInterviewee takes an applicant id. Any matching row means
            // a result already exists.
            var data = _interviewCandidateResultRepository.GetAll().Where(x => x.IntakeInterivewCandidate.RoundAptitudeTestResult.CandidateInformation.Id==id);
            if (data != null)
            {
                if (data.ToList().Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
