/*
 * Declares create, read, update, delete and predicate search for PolicyDecision records. GetAll
 * and Search return queryables the caller can still filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Policy;

namespace BRARERIX.Service.Policy
{
    public interface IPolicyService
    {
        IQueryable<PolicyDecision> GetAll();
        PolicyDecision GetById(int id);
        void Insert(PolicyDecision model);
        void Update(PolicyDecision model);
        void Delete(PolicyDecision model);
        IQueryable<PolicyDecision> Search(Expression<Func<PolicyDecision, bool>> predicate);
    }
}
