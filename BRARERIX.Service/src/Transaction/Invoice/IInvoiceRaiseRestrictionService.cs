/*
 * Contract for invoice-raise restrictions: listing per round, fetching, setting and removing
 * restrictions, and per-batch lookups.
 */
namespace BRARERIX.Service.Transaction.Invoice
{
    using System.Collections.Generic;
    using BRARERIX.Entity.Transaction.Invoice;
    using System.Linq.Expressions;

    public interface IInvoiceRaiseRestrictionService
    {
        /// <summary>
        /// Returns each restriction for the round paired with a bool flag.
        /// </summary>
        Dictionary<InvoiceRaiseRestriction,bool> GetAll(int roundId);
        InvoiceRaiseRestriction GetById(int id);
        void RestrictInvoiceRaise(InvoiceRaiseRestriction model);
        void RemoveRestrictInvoiceRaise(InvoiceRaiseRestriction model);

        InvoiceRaiseRestriction GetRaiseRestrictionByBatch(int batchId);
        /// <summary>
        /// Returns only a bool for the batch, whereas GetRaiseRestrictionByBatch returns the record
        /// itself.
        /// </summary>
        bool GetByBatch(int batchId);
    }
}
