using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    /// <summary>
    /// Data service for interviewers.
    /// </summary>
    public class InterviewerService : IInterviewerService
    {
        private IRepository<Interviewer> _interviewerRepository;
        public InterviewerService(IRepository<Interviewer> interviewerRepository)
        {
            _interviewerRepository = interviewerRepository;
        }

        #region IInterviewer Members

        /// <summary>
        /// Deletes the Interviewer...
        /// </summary>
        public void Delete(Interviewer model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ExamVenue");
            }

            _interviewerRepository.Delete(model);
        }

        /// <summary>
        /// Gets the list of all Interviewer...
        /// </summary>
        public IQueryable<Interviewer> GetAll()
        {
            // Unlike most of these services, this reads through the repository's GetAll instead of
            // its Table.
            return _interviewerRepository.GetAll();
        }

        /// <summary>
        /// Gets the Interviewer by its id.
        /// </summary>
        public Interviewer GetById(int id)
        {
            // Id 0 gives null with no repository call.
            if (id == 0)
            {
                return null;
            }
            return _interviewerRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the Interviewer...
        /// </summary>
        public void Insert(Interviewer model)
        {
            // A null interviewer is rejected before the repository is touched.
            if (model == null)
            {
                throw new ArgumentNullException("Interviewer");
            }

            _interviewerRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all Interviewer matched with Specified pedicate conditions.
        /// </summary>
        public IQueryable<Interviewer> Search(Expression<Func<Interviewer, bool>> predicate)
        {
            // With no predicate, every interviewer is returned unfiltered.
            if (predicate == null)
            {
                return _interviewerRepository.GetAll();
            }
            return _interviewerRepository.GetAll().Where(predicate);
        }

        /// <summary>
        /// Updates the Interviewer...
        /// </summary>
        public void Update(Interviewer model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Interviewer");
            }

            _interviewerRepository.Update(model);
        }
        #endregion
    }
}
