/*
 * Declares storage operations for JobHistory records plus a query over TraineePlacement. Search
 * and PlacedGraudatesAll both take an expression predicate and return materialized lists rather
 * than queryables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Placement;

namespace BRARERIX.Service.Placement
{
    public interface IJobHistoryService
    {
        IQueryable<JobHistory> GetAll();
        JobHistory GetById(int id);
        void Insert(JobHistory model);
        void Update(JobHistory model);
        void Delete(JobHistory model);
        List<JobHistory> Search(Expression<Func<JobHistory, bool>> predicate);
        List<TraineePlacement> PlacedGraudatesAll(Expression<Func<TraineePlacement, bool>> predicate);

    }
}
