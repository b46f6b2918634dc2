/*
 * Gives create, read, update and delete access to previous trainee records through one injected
 * repository. GetAll and Search return IQueryable sequences that callers may filter further, and
 * GetById treats zero as absent. Single and list inserts, updates and deletes reject null with
 * ArgumentNullException and otherwise pass the object to the repository.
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
    public class PreviousTraineeService : IPreviousTraineeService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method.
        /// </summary>
        private IRepository<PreviousTrainee> _previousTraineeRepository;
        public PreviousTraineeService(IRepository<PreviousTrainee> previousTraineeRepository)
        {
            _previousTraineeRepository = previousTraineeRepository;
        }

        #region IPreviousTraineeService Members

        /// <summary>
        /// Gets the list of all PreviousTrainee...
        /// </summary>
        public IQueryable<PreviousTrainee> GetAll()
        {
            // Returns the repository's Table query directly, with no filter or eager loading.
            return _previousTraineeRepository.Table;
        }

        /// <summary>
        /// Gets the PreviousTrainee by its id.
        /// </summary>
        public PreviousTrainee GetById(int id)
        {
            // Zero returns null with no repository call. Other ids, negatives included, go to the
            // repository.
            if (id == 0)
            {
                return null;
            }
            return _previousTraineeRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the PreviousTrainee...
        /// </summary>
        public void Insert(PreviousTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PreviousTrainee");
            }

            _previousTraineeRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the PreviousTrainee Multiple
        /// </summary>
        /// <param name="model"></param>
        public void Insert(List<PreviousTrainee> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PreviousTrainee");
            }

            // The whole list goes in one repository call. Only a null list is checked here, so
            // empty lists and null elements reach the repository as they are.
            _previousTraineeRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all PreviousTrainee matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<PreviousTrainee> Search(Expression<Func<PreviousTrainee, bool>> predicate)
        {
            // Without a predicate, every row from the repository's GetAll comes back. With one, it
            // becomes a Where clause on that query.
            if (predicate == null)
            {
                return _previousTraineeRepository.GetAll();
            }
            return _previousTraineeRepository.GetAll().Where(predicate);
        }


        /// <summary>
        /// Updates the PreviousTrainee...
        /// </summary>
        public void Update(PreviousTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PreviousTrainee");
            }

            _previousTraineeRepository.Update(model);
        }
        /// <summary>
        /// Deletes the PreviousTrainee...
        /// </summary>
        public void Delete(PreviousTrainee model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("PreviousTrainee");
            }

            _previousTraineeRepository.Delete(model);
        }

        #endregion
    }
}
