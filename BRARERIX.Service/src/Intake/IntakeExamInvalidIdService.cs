/*
 * Wraps one repository of IntakeExamInvalidId records with create, read, update and delete calls,
 * plus a filter by round. Reads return IQueryable sequences built on the repository, so callers
 * can add more filtering before anything is enumerated. Each write rejects a null argument with
 * ArgumentNullException and otherwise passes the object straight to the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.Intake
{
    public class IntakeExamInvalidIdService : IIntakeExamInvalidIdService
    {
        /// <summary>
        /// The only state. It is set once by the constructor and shared by every method.
        /// </summary>
        private IRepository<IntakeExamInvalidId> _intakeExamInvalidIdRepository;
        public IntakeExamInvalidIdService(IRepository<IntakeExamInvalidId> intakeExamInvalidIdRepository)
        {
            _intakeExamInvalidIdRepository = intakeExamInvalidIdRepository;
        }

        #region IIntakeExamInvalidId Members

         /// <summary>
        /// Deletes the IntakeExamInvalidId...
        /// </summary>
        public void Delete(IntakeExamInvalidId model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("IntakeExamInvalidId");
            }

            _intakeExamInvalidIdRepository.Delete(model);
        }

        /// <summary>
        /// Gets the list of all IntakeExamInvalidId...
        /// </summary>
        public IQueryable<IntakeExamInvalidId> GetAll()
        {
            return _intakeExamInvalidIdRepository.Table;
        }

        /// <summary>
        /// Gets the list of all IntakeExamInvalidId...
        /// </summary>
        public IQueryable<IntakeExamInvalidId> GetAllByRound(int id)
        {
            // Filters on RoundId equal to the argument. For id 5 the result is every row whose
            // RoundId is 5, and a round with no rows yields an empty sequence rather than null.
            return _intakeExamInvalidIdRepository.Table.Where(x => x.RoundId == id);
        }

        /// <summary>
        /// Gets the IntakeExamInvalidId by its id.
        /// </summary>
        public IntakeExamInvalidId GetById(int id)
        {
            // An id of zero returns null without a repository call. Any other value, negatives
            // included, is looked up by the repository.
            if (id == 0)
            {
                return null;
            }
            return _intakeExamInvalidIdRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the IntakeExamInvalidId...
        /// </summary>
        public void Insert(List<IntakeExamInvalidId> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("IntakeExamInvalidId");
            }

            // The whole list goes to the repository in one call. Only a null list is rejected
            // here, so an empty list or null items inside it are left to the repository.
            _intakeExamInvalidIdRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the IntakeExamInvalidId...
        /// </summary>
        public void Insert(IntakeExamInvalidId model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("IntakeExamInvalidId");
            }

            _intakeExamInvalidIdRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all IntakeExamInvalidId matched with Specified pedicate conditions.
        /// </summary>
        public IQueryable<IntakeExamInvalidId> Search(Expression<Func<IntakeExamInvalidId, bool>> predicate)
        {
            // A null predicate means no filter, so every row from the repository's GetAll is
            // returned. Otherwise the predicate is appended as a Where clause.
            if (predicate == null)
            {
                return _intakeExamInvalidIdRepository.GetAll();
            }
            return _intakeExamInvalidIdRepository.GetAll().Where(predicate);
        }

        /// <summary>
        /// Updates the IntakeExamInvalidId...
        /// </summary>
        public void Update(IntakeExamInvalidId model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("IntakeExamInvalidId");
            }

            _intakeExamInvalidIdRepository.Update(model);
        }
        #endregion
    }
}
