/*
 * Stores and reads rejection ground records through one injected repository, with create, read,
 * update and delete calls. Reads return IQueryable sequences that can be filtered further. Writes
 * reject a null model with ArgumentNullException before delegating.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.Intake
{
    public class RejectionGroundService : IRejectionGroundService
    {
        private IRepository<RejectionGround> _rejectionGroundRepository;
        public RejectionGroundService(IRepository<RejectionGround> rejectionGroundRepository)
        {
            _rejectionGroundRepository = rejectionGroundRepository;
        }

        #region IRejectionGroundService Members

        /// <summary>
        /// Gets the list of all RejectionGround...
        /// </summary>
        public IQueryable<RejectionGround> GetAll()
        {
            // Returns the repository's Table query unfiltered.
            return _rejectionGroundRepository.Table;
        }

        /// <summary>
        /// Gets the RejectionGround by its id.
        /// </summary>
        public RejectionGround GetById(int id)
        {
            // An id of zero returns null without asking the repository.
            if (id == 0)
            {
                return null;
            }
            return _rejectionGroundRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the RejectionGround...
        /// </summary>
        public void Insert(RejectionGround model)
        {
            if (model == null)
            {
                // Thrown before the repository is touched, so nothing is written for a null model.
                throw new ArgumentNullException("RejectionGround");
            }

            _rejectionGroundRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all RejectionGround matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<RejectionGround> Search(Expression<Func<RejectionGround, bool>> predicate)
        {
            // A null predicate yields every row from the repository's GetAll. Otherwise only the
            // rows matching the predicate are returned.
            if (predicate == null)
            {
                return _rejectionGroundRepository.GetAll();
            }
            return _rejectionGroundRepository.GetAll().Where(predicate);
        }

        /// <summary>
        /// Updates the RejectionGround...
        /// </summary>
        public void Update(RejectionGround model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RejectionGround");
            }

            // The repository receives the model as passed. This method adds no check beyond null.
            _rejectionGroundRepository.Update(model);
        }

        /// <summary>
        /// Deletes the RejectionGround...
        /// </summary>
        public void Delete(RejectionGround model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RejectionGround");
            }

            // Deletion is left wholly to the repository once the model is known to be non-null.
            _rejectionGroundRepository.Delete(model);
        }
        #endregion
    }
}
