/*
 * Declares storage for recovery tokens and AccountVarification records. The two share one
 * interface but differ: InsertAccountVarification returns a String while the token Insert returns
 * nothing, and verification records have no delete. Both Search members return materialized lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.PasswordRecovery;
using BRARERIX.Entity.Security;

namespace BRARERIX.Service.Recovery
{
    public interface IRecoveryTokenService
    {
        IQueryable<RecoveryToken> GetAll();
        IQueryable<AccountVarification> GetAllAccountVarification();        
        RecoveryToken GetById(int id);
        void Insert(RecoveryToken model);
        String InsertAccountVarification(AccountVarification model);        
        void Update(RecoveryToken model);
        void UpdateAccountVarification(AccountVarification model);        
        void Delete(RecoveryToken model);
        List<RecoveryToken> Search(Expression<Func<RecoveryToken, bool>> predicate);
        List<AccountVarification> SearchAccountVarification(Expression<Func<AccountVarification, bool>> predicate);
    }
}
