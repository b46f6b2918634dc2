/*
 * Implements IRepository<T> over the shared IDbContext. Reads return the context's DbSet as an
 * IQueryable, so filters that callers add run in the database. Each Insert, Update or Delete
 * stages its change and then calls SaveChanges at once. Entities built outside the context are
 * first marked Modified (Update) or attached (Delete) through DbContext.Entry, which works only
 * when the context is a DbContext; for any other IDbContext those steps are skipped. Because the
 * context is shared, each SaveChanges also writes any other pending change it tracks.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;

namespace BRARERIX.Data
{
    /// <summary>
    /// The repository of one entity type over an IDbContext; every change is saved at once.
    /// </summary>
    public class RepositoryService<T> : IRepository<T> where T : class
    {
        protected readonly IDbContext context;

        public RepositoryService(IDbContext context)
        {
            this.context = context;
        }

        protected DbSet<T> Entities
        {
            get { return context.Set<T>(); }
        }

        public virtual IQueryable<T> Table
        {
            get { return Entities; }
        }

        public virtual IQueryable<T> GetAll()
        {
            return Entities;
        }

        /// <summary>
        /// Find returns an entity the context already tracks without a query, and null when no row
        /// has the key.
        /// </summary>
        public virtual T GetById(object id)
        {
            return Entities.Find(id);
        }

        public virtual IQueryable<T> Search(Expression<Func<T, bool>> predicate)
        {
            return Entities.Where(predicate);
        }

        public virtual void Insert(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            Entities.Add(entity);
            context.SaveChanges();
        }

        public virtual void Insert(IEnumerable<T> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");
            Entities.AddRange(entities);
            context.SaveChanges();
        }

        public virtual void Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            // A tracked entity keeps its own state, so only its changed properties are written; a
            // detached one is marked Modified and written in full.
            MarkModified(entity);
            context.SaveChanges();
        }

        public virtual void Update(IEnumerable<T> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");
            foreach (var entity in entities)
                MarkModified(entity);
            context.SaveChanges();
        }

        public virtual void Delete(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            Attach(entity);
            // Remove requires a tracked entity, so attaching first lets a detached one, known only
            // by its key, be deleted.
            Entities.Remove(entity);
            context.SaveChanges();
        }

        public virtual void Delete(IEnumerable<T> entities)
        {
            if (entities == null)
                throw new ArgumentNullException("entities");
            // ToList enumerates the sequence once, so Attach and RemoveRange see the same items.
            var list = entities.ToList();
            foreach (var entity in list)
                Attach(entity);
            Entities.RemoveRange(list);
            context.SaveChanges();
        }

        /// <summary>
        /// An entity that the context does not track, such as one built from a form, is attached
        /// so that its values are saved.
        /// </summary>
        private void MarkModified(T entity)
        {
            var dbContext = context as DbContext;
            if (dbContext != null && dbContext.Entry(entity).State == EntityState.Detached)
                dbContext.Entry(entity).State = EntityState.Modified;
        }

        private void Attach(T entity)
        {
            var dbContext = context as DbContext;
            if (dbContext != null && dbContext.Entry(entity).State == EntityState.Detached)
                Entities.Attach(entity);
        }
    }
}
