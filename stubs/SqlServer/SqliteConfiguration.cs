// Stand-in for the SQL Server database: EF6 runs on SQLite (System.Data.SQLite.EF6) instead.
// Named in App.config as <entityFramework codeConfigurationType="...">. New databases get their
// tables from the EF model (SqliteTables); stored procedures run from SQLite text (SqliteProcedures).
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace BRARERIX.Stubs.SqlServer
{
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new FactoryResolver());
            AddDependencyResolver(new SqliteTables.Resolver());
            SetModelStore(new SqliteModelStore());
            AddInterceptor(new SqliteProcedures());
        }

        private class FactoryResolver : System.Data.Entity.Infrastructure.IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                    return SQLiteFactory.Instance;
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
