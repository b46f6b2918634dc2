/*
 * Thin service over the policy decision repository: reads pass straight through, and each write
 * throws ArgumentNullException for a null model before calling the matching repository method.
 * Nothing is cached and no related entities are included.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Policy;

namespace BRARERIX.Service.Policy
{
    public class PolicyService : IPolicyService
    {
        #region Fields

        private IRepository<PolicyDecision> _policyDecisionRepository;

        #endregion

        public PolicyService(IRepository<PolicyDecision> policyDecisionRepository)
        {
            this._policyDecisionRepository = policyDecisionRepository;
        }

        #region Method

        public IQueryable<PolicyDecision> GetAll()
        {
            return _policyDecisionRepository.GetAll();
        }

        public PolicyDecision GetById(int id)
        {
            // Id 0 is treated as "no record" and returns null without touching the repository.
            if (id == 0)
                return null;
            //return
            return _policyDecisionRepository.GetById(id);
        }

        public void Insert(PolicyDecision model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("Policy Decision");
            //insert
            _policyDecisionRepository.Insert(model);
        }

        public void Update(PolicyDecision model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Policy Decision");
            //Update
            _policyDecisionRepository.Update(model);
        }

        public void Delete(PolicyDecision model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Policy Decision");
            //delete 
            _policyDecisionRepository.Delete(model);

        }

        /// <summary>
        /// Returns the repository's query for the predicate unchanged, so it stays deferred and
        /// runs only when the caller enumerates it.
        /// </summary>
        public IQueryable<PolicyDecision> Search(Expression<Func<PolicyDecision, bool>> predicate)
        {
            return _policyDecisionRepository.Search(predicate);
        }

        #endregion

    }
}
