using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.Intake
{
    /// <summary>
    /// Data service for interview candidates; each call hands straight through to the repository.
    /// </summary>
    public class IntakeInterivewCandidateService : IIntakeInterivewCandidateService
    {
        private IRepository<IntakeInterivewCandidate> _intakeInterivewCandidateRepository;
        public IntakeInterivewCandidateService(IRepository<IntakeInterivewCandidate> intakeInterivewCandidateRepository)
        {
            _intakeInterivewCandidateRepository = intakeInterivewCandidateRepository;
        }

        #region IIntakeInterivewCandidateService Members

        /// <summary>
        /// Gets the list of all IntakeInterivewCandidate...
        /// </summary>
        public IQueryable<IntakeInterivewCandidate> GetAll()
        {
            // Returns the repository's Table without running it, so callers can add filters that
            // run in the database.
            return _intakeInterivewCandidateRepository.Table;
        }

        /// <summary>
        /// Gets the IntakeInterivewCandidate by its id.
        /// </summary>
        public IntakeInterivewCandidate GetById(int id)
        {
            // Id 0 gives null with no repository call.
            if (id == 0)
            {
                return null;
            }
            return _intakeInterivewCandidateRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the IntakeInterivewCandidate...
        /// </summary>
        public void Insert(IntakeInterivewCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _intakeInterivewCandidateRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the IntakeInterivewCandidate Multiple
        /// </summary>
        /// <param name="model"></param>
        public void Insert(List<IntakeInterivewCandidate> model)
        {
            // Only a null list is rejected; an empty list goes on to the repository.
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _intakeInterivewCandidateRepository.Insert(model);
        }

        /// <summary>
        /// The interface's one-argument search: the same query as the overload below, with nothing
        /// loaded alongside.
        /// </summary>
        public IQueryable<IntakeInterivewCandidate> Search(Expression<Func<IntakeInterivewCandidate, bool>> predicate)
        {
            return Search(predicate, false);
        }

        /// <summary>
        /// Gets the list of all IntakeInterivewCandidate matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<IntakeInterivewCandidate> Search(Expression<Func<IntakeInterivewCandidate, bool>> predicate, bool include = false)
        {
            // With no predicate, every candidate is returned unfiltered.
            if (predicate == null)
            {
                return _intakeInterivewCandidateRepository.GetAll();
            }
            return _intakeInterivewCandidateRepository.GetAll().Where(predicate);
        }


        /// <summary>
        /// Updates the IntakeInterivewCandidate...
        /// </summary>
        public void Update(IntakeInterivewCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _intakeInterivewCandidateRepository.Update(model);
        }

        /// <summary>
        /// Deletes the IntakeInterivewCandidate...
        /// </summary>
        public void Delete(IntakeInterivewCandidate model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _intakeInterivewCandidateRepository.Delete(model);
        }

        #endregion
    }
}
