/*
 * Declares access to RoundInterviewCriteriaSetMaster records, with an optional include flag on
 * GetAll and Search.
 */
using System;
using System.Linq;
using BRARERIX.Entity.Intake;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRoundInterviewCriteriaSetMasterService
    {
        IQueryable<RoundInterviewCriteriaSetMaster> GetAll(bool include = false);
        RoundInterviewCriteriaSetMaster GetById(int id);
        void Insert(RoundInterviewCriteriaSetMaster model);
        void Update(RoundInterviewCriteriaSetMaster model);
        void Delete(RoundInterviewCriteriaSetMaster model);
        /// <summary>
        /// The include flag defaults to false, so a plain predicate call takes the non-include
        /// path.
        /// </summary>
        IQueryable<RoundInterviewCriteriaSetMaster> Search(Expression<Func<RoundInterviewCriteriaSetMaster, bool>> predicate, bool include = false);
    }
}
