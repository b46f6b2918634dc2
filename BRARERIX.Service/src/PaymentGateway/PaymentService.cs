/*
 * Stores and queries candidate transaction records by delegating to one injected repository. Each
 * method either checks its input and makes one repository call, or returns a deferred IQueryable
 * that the caller can refine further.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Service.PaymentGateway
{
    public class PaymentService : IPaymentService
    {
        private IRepository<CandidateTransaction> _candidateTransactionRepository;
        public PaymentService(IRepository<CandidateTransaction> candidateTransactionRepository)
        {
            _candidateTransactionRepository = candidateTransactionRepository;
        }

        public IQueryable<CandidateTransaction> GetAll()
        {
            return _candidateTransactionRepository.GetAll();
        }
        /// <summary>
        /// An id of 0 gives null without reaching the repository. Any other id is looked up as
        /// given.
        /// </summary>
        public CandidateTransaction GetById(int id)
        {
            if (id == 0)
                return null;
            return _candidateTransactionRepository.GetById(id);
        }
        /// <summary>
        /// A null model throws ArgumentNullException whose parameter name is "Candidate
        /// Transaction", before the repository is used.
        /// </summary>
        public void Insert(CandidateTransaction model)
        {
            if (model == null)
                throw new ArgumentNullException("Candidate Transaction");
            _candidateTransactionRepository.Insert(model);
        }
        public void Update(CandidateTransaction model)
        {
            if (model == null)
                throw new ArgumentNullException("Candidate Transaction");
            _candidateTransactionRepository.Update(model);
        }
        public void Delete(CandidateTransaction model)
        {
            if (model == null)
                throw new ArgumentNullException("Candidate Transaction");
            _candidateTransactionRepository.Update(model);
        }
        /// <summary>
        /// The expression predicate becomes part of the repository query, and no rows are read
        /// until the returned IQueryable is enumerated.
        /// </summary>
        public IQueryable<CandidateTransaction> Search(Expression<Func<CandidateTransaction, bool>> predicate)
        {
            return _candidateTransactionRepository.Search(predicate);
        }
    }
}
