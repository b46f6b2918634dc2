/*
 * Exposes lookup, listing, predicate search and insert, update and delete for TspMonitoring
 * entities by delegating every call to one injected repository. Null models are rejected before
 * any write, and an id of 0 short-circuits lookup to null, so saving and query behaviour depend on
 * the repository.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Monitoring;

namespace BRARERIX.Service.Monitoring
{
    public class TspMonitoringService : ITspMonitoringService
    {
        private IRepository<TspMonitoring> tspMonitoringRepository;
        public TspMonitoringService(IRepository<TspMonitoring> tspMonitoringRepository)
        {
            this.tspMonitoringRepository = tspMonitoringRepository;
        }
        public IQueryable<TspMonitoring> GetAll()
        {
            return tspMonitoringRepository.GetAll();
        }

        public TspMonitoring GetById(int id)
        {
            // Zero is treated as "no record" and returns null without a repository call.
            if (id == 0)
            {
                return null;
            }
            return tspMonitoringRepository.GetById(id);
        }

        public void Insert(TspMonitoring model)
        {
            // The same null check guards Update and Delete, throwing ArgumentNullException with
            // this text as the parameter name.
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring");
            }
            tspMonitoringRepository.Insert(model);
        }

        public void Update(TspMonitoring model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring");
            }
            tspMonitoringRepository.Update(model);
        }
        public void Delete(TspMonitoring model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring");
            }
            tspMonitoringRepository.Delete(model);
        }
        /// <summary>
        /// The returned IQueryable is deferred, so callers can compose further filters before it
        /// executes.
        /// </summary>
        public IQueryable<TspMonitoring> Search(Expression<Func<TspMonitoring, bool>> predicate)
        {
            return tspMonitoringRepository.Search(predicate);
        }
    }
}
