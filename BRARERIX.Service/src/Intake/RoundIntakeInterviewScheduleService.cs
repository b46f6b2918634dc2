/*
 * Manages interview schedules through one repository and the interview candidates linked to them
 * through a second. Schedule reads, inserts (single or list), updates and deletes go to the
 * schedule repository. GetAllIntakeInterivewCandidatea and the list Delete overload use the
 * candidate repository instead. GetAllIntakeInterivewCandidatea can eager-load each candidate's
 * schedule, aptitude test result and that result's candidate information. Every write throws
 * ArgumentNullException on null input before any repository call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class RoundIntakeInterviewScheduleService : IRoundIntakeInterviewScheduleService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.RoundIntakeInterviewSchedule> _roundIntakeInterviewScheduleRepository;
        /// <summary>
        /// Candidate repository, used in this class only by GetAllIntakeInterivewCandidatea and
        /// Delete(List&lt;IntakeInterivewCandidate&gt;).
        /// </summary>
        private IRepository<BRARERIX.Entity.Intake.IntakeInterivewCandidate> _intakeInterivewCandidateRepository;
        public RoundIntakeInterviewScheduleService(IRepository<BRARERIX.Entity.Intake.RoundIntakeInterviewSchedule> roundIntakeInterviewScheduleRepository,
            IRepository<BRARERIX.Entity.Intake.IntakeInterivewCandidate> intakeInterivewCandidateRepository)
        {
            this._roundIntakeInterviewScheduleRepository = roundIntakeInterviewScheduleRepository;
            this._intakeInterivewCandidateRepository = intakeInterivewCandidateRepository;
        }
        #endregion


       

        public IQueryable<RoundIntakeInterviewSchedule> GetAll(bool include = false)
        {
            return _roundIntakeInterviewScheduleRepository.GetAll();
        }

        public IQueryable<BRARERIX.Entity.Intake.IntakeInterivewCandidate> GetAllIntakeInterivewCandidatea(bool include = false)
        {
            var query = _intakeInterivewCandidateRepository.Table;



            if (include)
            {
                // The third Include follows RoundAptitudeTestResult into CandidateInformation, so
                // with include true one query loads all three. With include false, the query
                // itself carries only the candidate rows.
                query = query.Include(x => x.RoundIntakeInterviewSchedule)
                    .Include(x => x.RoundAptitudeTestResult)
                    .Include(x => x.RoundAptitudeTestResult.CandidateInformation);
            }

            return query;
        }

        public RoundIntakeInterviewSchedule GetById(int id)
        {
            // Id 0 returns null without a lookup.
            if (id == 0)
                return null;

            return _roundIntakeInterviewScheduleRepository.GetById(id);
        }

        public void Insert(RoundIntakeInterviewSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundIntakeInterviewSchedule");
            }
            _roundIntakeInterviewScheduleRepository.Insert(model);
        }

        public void Insert(List<RoundIntakeInterviewSchedule> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundIntakeInterviewSchedule");
            }
            // The whole list goes to the repository in one call. A null list throws, but an empty
            // one is passed on.
            _roundIntakeInterviewScheduleRepository.Insert(model);
        }

        public IQueryable<RoundIntakeInterviewSchedule> Search(Expression<Func<RoundIntakeInterviewSchedule, bool>> predicate, bool include = false)
        {
            var query = _roundIntakeInterviewScheduleRepository.GetAll();
            // The predicate becomes part of the deferred query, so filtering happens when the
            // caller enumerates it.
            query = query.Where(predicate);

            return query;
        }

        public void Update(RoundIntakeInterviewSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundIntakeInterviewSchedule");
            }
            _roundIntakeInterviewScheduleRepository.Update(model);
        }


        public void Delete(RoundIntakeInterviewSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundIntakeInterviewSchedule");
            }
            _roundIntakeInterviewScheduleRepository.Delete(model);
        }

        public void Delete(List<IntakeInterivewCandidate> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("IntakeInterivewCandidate");
            }
            // These candidates are removed through the candidate repository, not the schedule one,
            // so the schedule Delete overload does not remove them.
            _intakeInterivewCandidateRepository.Delete(model);
        }


    }
}
