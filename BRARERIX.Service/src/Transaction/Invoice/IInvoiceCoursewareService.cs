/*
 * Basic persistence contract for InvoiceCourseware: list all as a composable query, get by int id,
 * insert, update, delete and search by expression.
 */
namespace BRARERIX.Service.Transaction.Invoice
{
using System;
using System.Linq;
using BRARERIX.Entity.Transaction.Invoice;
using System.Linq.Expressions;
    
	public interface IInvoiceCoursewareService
	{
        IQueryable<InvoiceCourseware> GetAll();
        InvoiceCourseware GetById(int id);
        void Insert(InvoiceCourseware model);
        void Update(InvoiceCourseware model);
        void Delete(InvoiceCourseware model);
        IQueryable<InvoiceCourseware> Search(Expression<Func<InvoiceCourseware, bool>> predicate);
    }
}
