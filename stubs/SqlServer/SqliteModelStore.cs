// Stand-in for the SQL Server database: builds a context's model for SQLite. SQLite's EF provider
// has no store type for TimeSpan (SQL Server's time), so such properties are left unmapped here.
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace BRARERIX.Stubs.SqlServer
{
    public class SqliteModelStore : DbModelStore
    {
        public override DbCompiledModel TryLoad(Type contextType)
        {
            using (var context = (DbContext)Activator.CreateInstance(contextType))
            {
                var builder = new DbModelBuilder();
                typeof(DbContext).GetMethod("OnModelCreating", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(context, new object[] { builder });
                builder.Types().Configure(type =>
                {
                    foreach (var property in type.ClrType.GetProperties().Where(p => p.PropertyType == typeof(TimeSpan) || p.PropertyType == typeof(TimeSpan?)))
                        type.Ignore(property);
                });
                return builder.Build(context.Database.Connection).Compile();
            }
        }

        public override void Save(Type contextType, DbModel model)
        {
        }

        public override System.Xml.Linq.XDocument TryGetEdmx(Type contextType)
        {
            return null;
        }
    }
}
