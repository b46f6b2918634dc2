/*
 * Thin service over the vendor certificate repository: reads pass through, and writes reject a
 * null model before forwarding it. GetAll applies no Deleted filter and loads every row into a
 * list, while Search returns a deferred query that callers can extend before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public class VendorCertificateService : IVendorCertificateService
    {
        private IRepository<VendorCertificate> _vendorCertificateRepository;

        public VendorCertificateService(IRepository<VendorCertificate> vendorCertificateRepository)
        {
            _vendorCertificateRepository = vendorCertificateRepository;
        }
        public List<VendorCertificate> GetAll()
        {
            return _vendorCertificateRepository.GetAll().ToList();
        }

        public VendorCertificate GetById(int id)
        {
            // An id of 0 short-circuits to null without a repository lookup.
            if (id == default(int))
                return null;
            return _vendorCertificateRepository.GetById(id);
        }

        public void Insert(VendorCertificate model)
        {
            if (model == null)
                throw new ArgumentNullException("VendorCertificate");
            _vendorCertificateRepository.Insert(model);
        }

        public void Update(VendorCertificate model)
        {
            if (model == null)
                throw new ArgumentNullException("VendorCertificate");
            _vendorCertificateRepository.Update(model);
        }

        /// <summary>
        /// Delete forwards the model to the repository's Update, so the row is saved with the
        /// model's current values rather than removed.
        /// </summary>
        public void Delete(VendorCertificate model)
        {
            if (model == null)
                throw new ArgumentNullException("VendorCertificate");
            _vendorCertificateRepository.Update(model);
        }

        public IQueryable<VendorCertificate> Search(Expression<Func<VendorCertificate, bool>> predicate)
        {
            return _vendorCertificateRepository.Search(predicate);
        }
    }
}
