/*
 * Declares data access for BankInfo records and, under BankBranch-prefixed names, the same set of
 * operations for BankBranch records.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
     public interface IBankService
    {
         /// <summary>
         /// Returns a query rather than a list, so callers can add filters before it runs.
         /// </summary>
         IQueryable<BankInfo> GetAll();
         BankInfo GetById(int id);
         void Insert(BankInfo model);
         void Update(BankInfo model);
         void Delete(BankInfo model);
         IQueryable<BankInfo> Search(Expression<Func<BankInfo, bool>> predicate);

         /* bank branch*/

         IQueryable<BankBranch> BankBranchGetAll();
         /// <summary>
         /// The branch operations mirror the bank ones one for one, using prefixed names instead of
         /// overloads.
         /// </summary>
         BankBranch BankBranchGetById(int id);
         void BankBranchInsert(BankBranch model);
         void BankBranchUpdate(BankBranch model);
         void BankBranchDelete(BankBranch model);
         IQueryable<BankBranch> BankBranchSearch(Expression<Func<BankBranch, bool>> predicate);
    }
}
