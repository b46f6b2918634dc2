/*
 * Declares the create, read, update, delete and predicate-search operations for
 * SubmitCertificateBundle records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface ISubmitCertificateBundleService
    {
        IQueryable<SubmitCertificateBundle> GetAll();
        /// <summary>
        /// Returns one bundle by id. The contract leaves the no-match result to the implementation.
        /// </summary>
        SubmitCertificateBundle GetById(int id);
        void Insert(SubmitCertificateBundle model);
        void Update(SubmitCertificateBundle model);
        void Delete(SubmitCertificateBundle model);
        IQueryable<SubmitCertificateBundle> Search(Expression<Func<SubmitCertificateBundle, bool>> predicate);
    }
}
