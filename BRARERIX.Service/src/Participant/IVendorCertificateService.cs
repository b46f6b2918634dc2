/*
 * Declares basic storage operations for VendorCertificate records. GetAll returns a materialized
 * list, while Search returns a queryable, so only searches can be composed further before they
 * run.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.Participant
{
    public interface IVendorCertificateService
    {

        List<VendorCertificate> GetAll();
        VendorCertificate GetById(int id);
        void Insert(VendorCertificate model);
        void Update(VendorCertificate model);
        void Delete(VendorCertificate model);
        IQueryable<VendorCertificate> Search(Expression<Func<VendorCertificate, bool>> predicate);

    }   
}
