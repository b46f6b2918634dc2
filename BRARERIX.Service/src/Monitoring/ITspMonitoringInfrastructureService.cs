/*
 * Declares the create, read, update, delete and predicate-search operations for
 * TspMonitoringInfrastructure records.
 */
using BRARERIX.Entity.Monitoring;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Monitoring
{
    public interface ITspMonitoringInfrastructureService
    {
        IQueryable<TspMonitoringInfrastructure> GetAll();
        /// <summary>
        /// Returns one record by id. Behaviour for an unknown id is left to the implementation.
        /// </summary>
        TspMonitoringInfrastructure GetById(int id);
        void Insert(TspMonitoringInfrastructure model);
        void Update(TspMonitoringInfrastructure model);
        void Delete(TspMonitoringInfrastructure model);
        IQueryable<TspMonitoringInfrastructure> Search(Expression<Func<TspMonitoringInfrastructure, bool>> predicate);
    }
}
