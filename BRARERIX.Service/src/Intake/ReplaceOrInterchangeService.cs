/*
 * Persists and reads replace-or-interchange records through one injected repository. GetAll always
 * eager-loads each record's candidate information, while Search starts from the repository's
 * GetAll with no eager loading. The two reads therefore differ in the related data they bring
 * back. Writes accept a single record or a list and reject null with ArgumentNullException before
 * delegating.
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
    public class ReplaceOrInterchangeService : IReplaceOrInterchangeService
    {
        private IRepository<ReplaceOrInterchange> _replaceOrInterchangeRepository;

         public ReplaceOrInterchangeService(IRepository<ReplaceOrInterchange> replaceOrInterchangeRepository)
        {
            _replaceOrInterchangeRepository = replaceOrInterchangeRepository;
        }

        #region IReplaceOrInterchangeService Members

         /// <summary>
        /// Deletes the ReplaceOrInterchange...
        /// </summary>
        public void Delete(ReplaceOrInterchange model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ReplaceOrInterchange");
            }

            _replaceOrInterchangeRepository.Delete(model);
        }

        /// <summary>
        /// Gets the list of all ReplaceOrInterchange...
        /// </summary>
        public IQueryable<ReplaceOrInterchange> GetAll()
        {
           // Entity Framework's Include loads the linked CandidateInformation with each row in the
           // same query, so callers get it on every record without asking.
           return _replaceOrInterchangeRepository.Table.Include(x => x.CandidateInformation);
        }

        /// <summary>
        /// Gets the ReplaceOrInterchange by its id.
        /// </summary>
        public ReplaceOrInterchange GetById(int id)
        {
            // Zero returns null with no lookup. Other ids are passed to the repository.
            if (id == 0)
            {
                return null;
            }
            return _replaceOrInterchangeRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the ReplaceOrInterchange...
        /// </summary>
        public void Insert(List<ReplaceOrInterchange> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ReplaceOrInterchange");
            }

            // The list is handed over in one call. An empty list or null elements are not checked
            // here.
            _replaceOrInterchangeRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the ReplaceOrInterchange...
        /// </summary>
        public void Insert(ReplaceOrInterchange model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ReplaceOrInterchange");
            }

            _replaceOrInterchangeRepository.Insert(model);
        }

        /// <summary>
        /// Gets the list of all ReplaceOrInterchange matched with Specified pedicate conditions.
        /// </summary>
        public IQueryable<ReplaceOrInterchange> Search(Expression<Func<ReplaceOrInterchange, bool>> predicate)
        {
            // A null predicate returns all rows. Otherwise the predicate is applied as a Where
            // clause. Unlike GetAll, this does not include the candidate information.
            if (predicate == null)
            {
                return _replaceOrInterchangeRepository.GetAll();
            }
            return _replaceOrInterchangeRepository.GetAll().Where(predicate);
        }

        /// <summary>
        /// Updates the ReplaceOrInterchange...
        /// </summary>
        public void Update(ReplaceOrInterchange model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("ReplaceOrInterchange");
            }

            // Only a null model is rejected here; the repository performs the update.
            _replaceOrInterchangeRepository.Update(model);
        }
        #endregion
    }
}
