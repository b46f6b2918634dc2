/*
 * Abstract base whose subclasses decide how to build the IDataProvider and return it from
 * LoadDataProvider.
 */
namespace BRARERIX.Entity.Data
{
    public abstract class BaseDataProviderManager
    {
        public abstract IDataProvider LoadDataProvider();
    }
}
