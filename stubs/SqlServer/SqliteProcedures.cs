// Stand-in for the stored procedures of the SQL Server database: a call by name, as DataContext
// sends it ("EXEC name @a, @b"), runs the SQLite text kept in Procedures/<name>.sql with the same
// parameters. Any other command passes unchanged.
using System;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;

namespace BRARERIX.Stubs.SqlServer
{
    public class SqliteProcedures : IDbCommandInterceptor
    {
        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            var text = command.CommandText.Trim();
            if (!text.StartsWith("EXEC ", StringComparison.OrdinalIgnoreCase))
                return;
            var name = text.Substring(5).Trim().Split(' ', ',').First();
            var body = SqliteTables.Read("Procedures." + name + ".sql");
            if (body == null)
                return;
            command.CommandText = body;
            foreach (DbParameter parameter in command.Parameters)
                if (!parameter.ParameterName.StartsWith("@"))
                    parameter.ParameterName = "@" + parameter.ParameterName;
        }

        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }

        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }

        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }

        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
        }
    }
}
