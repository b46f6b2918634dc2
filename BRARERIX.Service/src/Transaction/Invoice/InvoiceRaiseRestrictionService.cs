/*
 * Reads and saves InvoiceRaiseRestriction rows, which are matched to batches by BatchId. A caller
 * gets a row from GetAll for a whole round or from GetRaiseRestrictionByBatch for one batch. That
 * row may be a new unsaved instance with Id 0. The caller sets its Restriction flag and passes it
 * to RestrictInvoiceRaise, which inserts or updates depending on Id. GetByBatch only answers
 * whether a batch has a row with Restriction set.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Transaction.Invoice;

namespace BRARERIX.Service.Transaction.Invoice
{
    public class InvoiceRaiseRestrictionService : IInvoiceRaiseRestrictionService
    {
        private readonly IRepository<InvoiceRaiseRestriction> invoiceRaiseRestrictionRepository;
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<TrainingServiceProvider> trainingServiceProviderRepository;

        public InvoiceRaiseRestrictionService(IRepository<InvoiceRaiseRestriction> invoiceRaiseRestrictionRepository, IRepository<Batch> batchRepository, IRepository<TrainingServiceProvider> trainingServiceProviderRepository)
        {
            this.invoiceRaiseRestrictionRepository = invoiceRaiseRestrictionRepository;
            this.batchRepository = batchRepository;
            this.trainingServiceProviderRepository = trainingServiceProviderRepository;
        }

        /// <summary>
        /// Every batch of the round, by batch number, with its restriction mapped to whether
        /// invoice raising is restricted. A batch with no row gets an unsaved one for it (Id 0),
        /// as GetRaiseRestrictionByBatch gives, so RestrictInvoiceRaise inserts it.
        /// </summary>
        public Dictionary<InvoiceRaiseRestriction, bool> GetAll(int roundId)
        {
            // Keeps only non-deleted batches of the round's courses. TrainingServiceProvider is
            // loaded with each batch, so callers can show it without further queries.
            var batches = batchRepository.Search(b => b.RoundCourse.RoundId == roundId && !b.Deleted)
                .Include(b => b.TrainingServiceProvider)
                .OrderBy(b => b.BatchNo)
                .ToList();
            var batchIds = batches.Select(b => b.Id).ToList();
            // One query fetches the restrictions for all the batch ids together, instead of one
            // query per batch.
            var restrictions = invoiceRaiseRestrictionRepository.Table.Where(x => batchIds.Contains(x.BatchId)).ToList();

            // If several rows share a BatchId, only the first one found is used for that batch.
            return batches.Select(b => restrictions.FirstOrDefault(x => x.BatchId == b.Id) ?? new InvoiceRaiseRestriction { BatchId = b.Id, Batch = b })
                .ToDictionary(x => x, x => x.Restriction);
        }

        public InvoiceRaiseRestriction GetById(int id)
        {
            // Id 0 means no record, so null is returned without a lookup.
            if (id == 0)
                return null;
            return invoiceRaiseRestrictionRepository.GetById(id);
        }

        public void RestrictInvoiceRaise(InvoiceRaiseRestriction model)
        {
            // An Id above 0 means the row is already stored. Id 0, as on the unsaved defaults,
            // means it must be inserted.
            if (model.Id > 0)
            {
                invoiceRaiseRestrictionRepository.Update(model);
            }
            else
            {
                invoiceRaiseRestrictionRepository.Insert(model);
            }
        }

        public void RemoveRestrictInvoiceRaise(InvoiceRaiseRestriction model)
        {
            // An unsaved row with Id 0 is ignored here, so nothing is written for it.
            if (model.Id > 0)
            {
                invoiceRaiseRestrictionRepository.Update(model);
            }
        }

        public InvoiceRaiseRestriction GetRaiseRestrictionByBatch(int batchId)
        {
            var query = invoiceRaiseRestrictionRepository.Table.Where(x => x.BatchId == batchId);
            // Any and FirstOrDefault each send their own query to the database.
            if (query.Any())
            {
                return query.FirstOrDefault();
            }
            // This new instance has no BatchId, so the caller must set one before saving it.
            return new InvoiceRaiseRestriction();
        }

        public bool GetByBatch(int batchId)
        {
            // A batch with no row, or with a row whose Restriction is false, counts as
            // unrestricted.
            return invoiceRaiseRestrictionRepository.Table.Where(x => x.BatchId == batchId && x.Restriction).Any();
        }


    }

}
