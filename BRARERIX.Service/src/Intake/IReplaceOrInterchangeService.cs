/*
 * Declares data access for ReplaceOrInterchange records. Insert has a list overload for adding
 * several records in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Intake;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IReplaceOrInterchangeService
    {
        IQueryable<ReplaceOrInterchange> GetAll();
        /// <summary>
        /// Returns one record for the given id. The contract does not say what comes back when no
        /// row matches.
        /// </summary>
        ReplaceOrInterchange GetById(int id);
        void Insert(ReplaceOrInterchange model);
        void Insert(List<ReplaceOrInterchange> model);
        void Update(ReplaceOrInterchange model);
        void Delete(ReplaceOrInterchange model);
        IQueryable<ReplaceOrInterchange> Search(Expression<Func<ReplaceOrInterchange, bool>> predicate);
    }
}
