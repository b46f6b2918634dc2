using System.Data.Common;
using System.Data.Entity;
using BRARERIX.Entity.Data;

namespace BRARERIX.Data
{
    /// <summary>
    /// Makes parameters of the kind of the database the DataContext is connected to.
    /// </summary>
    public class DataProvider : IDataProvider
    {
        private readonly DbContext _context;

        public DataProvider(IDbContext context)
        {
            _context = (DbContext)context;
        }

        public DbParameter GetParameter()
        {
            using (var command = _context.Database.Connection.CreateCommand())
                return command.CreateParameter();
        }
    }
}
