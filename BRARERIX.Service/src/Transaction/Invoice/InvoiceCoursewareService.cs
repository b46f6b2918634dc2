/*
 * Thin service over the injected InvoiceCourseware repository. Reads come back as queryables that
 * the caller can keep composing, and nothing runs until they are enumerated. Each write first
 * checks for null and then goes straight to the repository.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Invoice;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.Transaction.Invoice
{
    public class InvoiceCoursewareService : IInvoiceCoursewareService
    {
        private readonly IRepository<InvoiceCourseware> _invoiceCoursewareRepository;

        public InvoiceCoursewareService(IRepository<InvoiceCourseware> invoiceCoursewareRepository)
        {
            _invoiceCoursewareRepository = invoiceCoursewareRepository;
        }

        public IQueryable<InvoiceCourseware> GetAll()
        {
           // Batch is loaded with each row, so callers can read x.Batch from the results.
           return  _invoiceCoursewareRepository.Table.Include(x=>x.Batch);
        }

        public InvoiceCourseware GetById(int id)
        {
            // Id 0 counts as no record and returns null without touching the repository.
            if (id == 0)
                return null;
            return _invoiceCoursewareRepository.GetById(id);
        }

        public void Insert(InvoiceCourseware model)
        {
            if (model == null)
                throw new ArgumentNullException("Courseware");

            _invoiceCoursewareRepository.Insert(model);

        }

        public void Update(InvoiceCourseware model)
        {
            if (model == null)
                throw new ArgumentNullException("Courseware");

            _invoiceCoursewareRepository.Update(model);
        }

        public void Delete(InvoiceCourseware model)
        {
            if (model == null)
                throw new ArgumentNullException("Courseware");

            _invoiceCoursewareRepository.Update(model);
        }

        public IQueryable<InvoiceCourseware> Search(Expression<Func<InvoiceCourseware, bool>> predicate)
        {
            // Unlike GetAll, this does not include Batch. The predicate is added to the
            // repository's query and runs only when the caller enumerates it.
            return _invoiceCoursewareRepository.GetAll().Where(predicate);
        }


       
      
    }
}
