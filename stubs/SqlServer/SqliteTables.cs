// Stand-in for the SQL Server database: creates on SQLite every table of an EF model, and the
// tables of Mono's SqliteMembershipProvider and SqliteRoleProvider, where they are missing, then
// runs the rows the context's own assembly ships as SeedData.sql.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BRARERIX.Stubs.SqlServer
{
    public class SqliteTables<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        /// <summary>
        /// Unlike EF's CreateDatabaseIfNotExists, this runs its whole script whenever EF
        /// initializes the context, whether the database exists or not. IF NOT EXISTS skips the
        /// existing tables, but the membership and seed text is executed again each time.
        /// </summary>
        public void InitializeDatabase(TContext context)
        {
            var workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
            var container = workspace.GetItems<EntityContainer>(DataSpace.SSpace).Single();
            var script = new StringBuilder();
            foreach (var set in container.BaseEntitySets.OfType<EntitySet>())
                script.AppendLine(CreateTable(set));
            script.AppendLine(SqliteTables.Read("Membership.sql"));
            script.AppendLine(SqliteTables.Read("SeedData.sql", context.GetType().Assembly));
            context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, script.ToString());
        }

        /// <summary>
        /// Each column takes only its store type and nullability, with no foreign keys or indexes,
        /// unlike the schema EF builds on SQL Server.
        /// </summary>
        private static string CreateTable(EntitySet set)
        {
            var keys = set.ElementType.KeyMembers.Select(k => k.Name).ToList();
            var identity = keys.Count == 1 && set.ElementType.Properties[keys[0]].IsStoreGeneratedIdentity;
            var columns = new List<string>();
            foreach (var property in set.ElementType.Properties)
            {
                if (identity && property.Name == keys[0])
                    columns.Add(Quote(property.Name) + " INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL");
                else
                    columns.Add(Quote(property.Name) + " " + property.TypeName + (property.Nullable ? " NULL" : " NOT NULL"));
            }
            if (!identity)
                columns.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(Quote)) + ")");
            return "CREATE TABLE IF NOT EXISTS " + Quote(set.Table ?? set.Name) + " (" + string.Join(", ", columns) + ");";
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }

    public static class SqliteTables
    {
        /// <summary>
        /// SQL text embedded in an assembly: by default this stand-in's own.
        /// </summary>
        public static string Read(string name, Assembly assembly = null)
        {
            assembly = assembly ?? typeof(SqliteTables).Assembly;
            var resource = assembly.GetManifestResourceNames().SingleOrDefault(n => n.EndsWith("." + name, StringComparison.OrdinalIgnoreCase));
            if (resource == null)
                return null;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Hands EF a SqliteTables initializer for any context.
        /// </summary>
        internal class Resolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDatabaseInitializer<>))
                    return Activator.CreateInstance(typeof(SqliteTables<>).MakeGenericType(type.GetGenericArguments()));
                return null;
            }

            public IEnumerable<object> GetServices(Type type, object key)
            {
                var service = GetService(type, key);
                return service == null ? Enumerable.Empty<object>() : new[] { service };
            }
        }
    }
}
