/*
 * Declares the create, read, update, delete and predicate-search operations for TspMonitoring
 * records.
 */
using BRARERIX.Entity.Monitoring;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Monitoring
{
    public interface ITspMonitoringService
    {
        /// <summary>
        /// Returns a query, so callers can add filters or paging before it is enumerated.
        /// </summary>
        IQueryable<TspMonitoring> GetAll();
        TspMonitoring GetById(int id);
        void Insert(TspMonitoring model);
        void Update(TspMonitoring model);
        void Delete(TspMonitoring model);
        IQueryable<TspMonitoring> Search(Expression<Func<TspMonitoring, bool>> predicate);
    }
}
