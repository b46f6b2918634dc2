/*
 * Provides repository-backed create, read, update and delete for submitted certificate bundles,
 * guarding writes against null and lookups against id 0. The repository is held in a public field,
 * which is the service's only state.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class SubmitCertificateBundleService : ISubmitCertificateBundleService
    {
        #region Construction 

        /// <summary>
        /// Public, so code holding the service can reach the repository directly.
        /// </summary>
        public IRepository<BRARERIX.Entity.Intake.SubmitCertificateBundle> _submitCertificateBundleRepository;

        public SubmitCertificateBundleService(IRepository<BRARERIX.Entity.Intake.SubmitCertificateBundle> submitCertificateBundleRepository)
        {
            this._submitCertificateBundleRepository = submitCertificateBundleRepository;
            
        }
        #endregion

        #region Public Behavior 


        public void Delete(SubmitCertificateBundle model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("SubmitCertificateBundle");
            }
            _submitCertificateBundleRepository.Delete(model);
        }

        public IQueryable<SubmitCertificateBundle> GetAll()
        {
            // Table is returned without any filter or Include; the query runs when it is
            // enumerated.
            return _submitCertificateBundleRepository.Table;
        }

        public SubmitCertificateBundle GetById(int id)
        {
            // Returns null for id 0 rather than asking the repository.
            if (id == 0)
                return null;

            return _submitCertificateBundleRepository.GetById(id);
        }

        public void Insert(SubmitCertificateBundle model)
        {
            if (model == null)
            {
                // Null input throws ArgumentNullException naming the entity; Delete and Update
                // carry the same guard.
                throw new ArgumentNullException("SubmitCertificateBundle");
            }
            _submitCertificateBundleRepository.Insert(model);
        }

        public IQueryable<SubmitCertificateBundle> Search(Expression<Func<SubmitCertificateBundle, bool>> predicate)
        {
            // Search composes the predicate onto GetAll, so callers can keep adding clauses before
            // it executes.
            return _submitCertificateBundleRepository.GetAll().Where(predicate);
        }

        public void Update(SubmitCertificateBundle model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("SubmitCertificateBundle");
            }
            _submitCertificateBundleRepository.Update(model);
        }


       

        #endregion
    }
}
