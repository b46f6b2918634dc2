/*
 * Provides create, read, update, delete and filtered-query access to bank records and their branch
 * records, through two injected repositories that the class only delegates to. Each entity gets a
 * matching set of methods that check their argument and then make one repository call. Query
 * methods return IQueryable, so a caller can add filtering, ordering or paging that runs as part
 * of the same query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public class BankService : IBankService
    {
        /// <summary>
        /// Backs every BankInfo method; the branch methods use only _bankBranchRepository, so
        /// neither repository is touched by the other entity's calls.
        /// </summary>
        private readonly IRepository<BankInfo> _bankInfoRepository;
        private readonly IRepository<BankBranch> _bankBranchRepository;
        public BankService(IRepository<BankInfo> bankInfoRepository, IRepository<BankBranch> bankBranchRepository)
        {
            _bankInfoRepository = bankInfoRepository;
            _bankBranchRepository = bankBranchRepository;
        }

        public IQueryable<BankInfo> GetAll()
        {
            return _bankInfoRepository.GetAll();
        }
        /// <summary>
        /// An id of 0 returns null straight away, with no repository lookup, so callers must handle
        /// null for 0 as well as for any id the repository cannot find.
        /// </summary>
        public BankInfo GetById(int id)
        {
            if (id == 0)
                return null;
            return _bankInfoRepository.GetById(id);
        }
        /// <summary>
        /// A null model throws ArgumentNullException whose parameter name is the entity name
        /// "BankInfo", not "model".
        /// </summary>
        public void Insert(BankInfo model)
        {
            if (model == null)
                throw new ArgumentNullException("BankInfo");
            _bankInfoRepository.Insert(model);
        }
        public void Update(BankInfo model)
        {
            if (model == null)
                throw new ArgumentNullException("BankInfo");
            _bankInfoRepository.Update(model);
        }
        public void Delete(BankInfo model)
        {
            if (model == null)
                throw new ArgumentNullException("BankInfo");
            _bankInfoRepository.Update(model);
        }

        /// <summary>
        /// The predicate is handed to the repository as an expression, so it is composed into the
        /// query rather than run in memory, and nothing executes until the caller enumerates the
        /// result.
        /// </summary>
        public IQueryable<BankInfo> Search(Expression<Func<BankInfo, bool>> predicate)
        {
            return _bankInfoRepository.Search(predicate);
        }
        public IQueryable<BankBranch> BankBranchGetAll()
        {
            return _bankBranchRepository.GetAll();
        }
        /// <summary>
        /// Follows the same rule as GetById: an id of 0 gives null without a repository lookup.
        /// </summary>
        public BankBranch BankBranchGetById(int id)
        {
            if (id == 0)
                return null;
            return _bankBranchRepository.GetById(id);
        }
        /// <summary>
        /// A null branch throws ArgumentNullException with parameter name "BankBranch" before the
        /// repository is called.
        /// </summary>
        public void BankBranchInsert(BankBranch model)
        {
            if (model == null)
                throw new ArgumentNullException("BankBranch");
            _bankBranchRepository.Insert(model);
        }
        public void BankBranchUpdate(BankBranch model)
        {
            if (model == null)
                throw new ArgumentNullException("BankBranch");
            _bankBranchRepository.Update(model);
        }
        public void BankBranchDelete(BankBranch model)
        {
            if (model == null)
                throw new ArgumentNullException("BankBranch");
            _bankBranchRepository.Update(model);
        }

        /// <summary>
        /// Returns a deferred query over branches, so further Where or OrderBy calls can be chained
        /// before it runs.
        /// </summary>
        public IQueryable<BankBranch> BankBranchSearch(Expression<Func<BankBranch, bool>> predicate)
        {
            return _bankBranchRepository.Search(predicate);
        }
    }
}
