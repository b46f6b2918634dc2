using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BRARERIX.Data
{
    /// <summary>
    /// The database context the repositories and services work through.
    /// </summary>
    public interface IDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        IQueryable<TEntity> Table<TEntity>() where TEntity : class;

        int SaveChanges();

        /// <summary>
        /// Runs a stored procedure by name with the given DbParameters, or a SQL query given as
        /// text, and reads its rows into TEntity by column name.
        /// </summary>
        IList<TEntity> ExecuteStoredProcedureList<TEntity>(string commandText, params object[] parameters);
    }
}
