using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
   /// <summary>
   /// Data service for exam venues; each call hands straight through to the injected repository.
   /// </summary>
   public class ExamVenueService : IExamVenueService
    {
        /// <summary>
        /// Supplied by the constructor; every member of this service reads and writes through it.
        /// </summary>
        private IRepository<ExamVenue> _examVenueRepository;
        public ExamVenueService(IRepository<ExamVenue> examVenueRepository)
        {
            _examVenueRepository = examVenueRepository;
        }

        #region IExamVenueService Members

        /// <summary>
        /// Gets the list of all masterData used for Exam Venue...
        /// </summary>
        public IQueryable<ExamVenue> GetAll()
        {
            // Returns the repository's Table without running it, so callers can add filters that
            // run in the database.
            return _examVenueRepository.Table;
        }

        /// <summary>
        /// Gets the ExamVenue by its id.
        /// </summary>
        public ExamVenue GetById(int id)
        {
            // Id 0 gives null with no repository call, so an unsaved entity's default id never
            // reaches the database.
            if (id == 0)
            {
                return null;
            }
            return _examVenueRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the Exam Venue...
        /// </summary>
        public void Insert(ExamVenue model)
        {
            // A null venue is rejected before the repository is touched.
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _examVenueRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the Exam Venue Multiple
        /// </summary>
        /// <param name="model"></param>
        public void Insert(List<ExamVenue> model)
        {
            // Only a null list is rejected; an empty list goes on to the repository.
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _examVenueRepository.Insert(model);
        }

        /// <summary>
        /// The interface's one-argument search: the same query as the overload below, with nothing
        /// loaded alongside.
        /// </summary>
        public IQueryable<ExamVenue> Search(Expression<Func<ExamVenue, bool>> predicate)
        {
            return Search(predicate, false);
        }

        /// <summary>
        /// Gets the list of all ExamVenue matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<ExamVenue> Search(Expression<Func<ExamVenue, bool>> predicate, bool include = false)
        {
            // With no predicate, every venue is returned unfiltered.
            if (predicate == null)
            {
                return _examVenueRepository.GetAll();
            }
            return _examVenueRepository.GetAll().Where(predicate);
        }


        /// <summary>
        /// Updates the Exam Venue...
        /// </summary>
        public void Update(ExamVenue model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _examVenueRepository.Update(model);
        }

        /// <summary>
        /// Deletes the Exam Venue...
        /// </summary>
        public void Delete(ExamVenue model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _examVenueRepository.Delete(model);
        }

        #endregion
    }
}
