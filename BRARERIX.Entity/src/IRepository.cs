/*
 * The per-type data access that RepositoryService<T> implements: queryable reads through Table,
 * GetAll and Search, lookup by key, and single or batch insert, update and delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Entity
{
    /// <summary>
    /// Generic repository of one entity type.
    /// </summary>
    public interface IRepository<T> where T : class
    {
        IQueryable<T> Table { get; }
        IQueryable<T> GetAll();
        T GetById(object id);
        void Insert(T entity);
        void Insert(IEnumerable<T> entities);
        void Update(T entity);
        void Update(IEnumerable<T> entities);
        void Delete(T entity);
        void Delete(IEnumerable<T> entities);
        IQueryable<T> Search(Expression<Func<T, bool>> predicate);
    }
}
