using System.Data.Common;

namespace BRARERIX.Entity.Data
{
    /// <summary>
    /// The configured database; DataProviderExtensions names and fills the parameters it makes.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// A new parameter of the configured database's own kind.
        /// </summary>
        DbParameter GetParameter();
    }
}
