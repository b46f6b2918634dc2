/*
 * Wraps an injected repository of TspMonitoringInfrastructure entities with insert, update,
 * delete, lookup and predicate search. Writes get null checks and lookups get a zero-id guard.
 * Each method passes through to the single repository field, so persistence behaviour, including
 * when changes are saved, rests with that repository.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Monitoring;

namespace BRARERIX.Service.Monitoring
{
    public class TspMonitoringInfrastructureService : ITspMonitoringInfrastructureService
    {
        private IRepository<TspMonitoringInfrastructure> tspMonitoringInfrastructureRepository;
        public TspMonitoringInfrastructureService(IRepository<TspMonitoringInfrastructure> tspMonitoringInfrastructureRepository)
        {
            this.tspMonitoringInfrastructureRepository = tspMonitoringInfrastructureRepository;
        }
        public void Delete(TspMonitoringInfrastructure model)
        {
            // A null model throws ArgumentNullException before the repository is touched. The
            // string passed is the exception's parameter name.
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring");
            }
            tspMonitoringInfrastructureRepository.Delete(model);
        }

        public IQueryable<TspMonitoringInfrastructure> GetAll()
        {
            return tspMonitoringInfrastructureRepository.GetAll();
        }

        public TspMonitoringInfrastructure GetById(int id)
        {
            // Id 0 returns null without querying, so callers see the same result as for a missing
            // record.
            if (id == 0)
            {
                return null;
            }
            return tspMonitoringInfrastructureRepository.GetById(id);
        }

        public void Insert(TspMonitoringInfrastructure model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring Common");
            }
            tspMonitoringInfrastructureRepository.Insert(model);
        }

        /// <summary>
        /// The predicate goes to the repository unevaluated, and the returned query runs only when
        /// enumerated.
        /// </summary>
        public IQueryable<TspMonitoringInfrastructure> Search(Expression<Func<TspMonitoringInfrastructure, bool>> predicate)
        {
            return tspMonitoringInfrastructureRepository.Search(predicate);
        }

        public void Update(TspMonitoringInfrastructure model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Tsp Monitoring Common");
            }
            tspMonitoringInfrastructureRepository.Update(model);
        }
    }
}
