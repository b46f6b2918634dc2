/*
 * Declares create, read, update, delete and predicate search over CandidateTransaction records.
 * GetAll and Search return queryables that callers can narrow before the query runs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.PaymentGateway
{
    public interface IPaymentService
    {
        
        IQueryable<CandidateTransaction> GetAll();
        CandidateTransaction GetById(int id);
        void Insert(CandidateTransaction model);
        void Update(CandidateTransaction model);
        void Delete(CandidateTransaction model);
        IQueryable<CandidateTransaction> Search(Expression<Func<CandidateTransaction, bool>> predicate);

    }   
}
