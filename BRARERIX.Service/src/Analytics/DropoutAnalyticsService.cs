/*
 * Stores the database context and parameter provider given to the constructor, for use by this
 * class's dropout query over round ids.
 */
using BRARERIX.Data;
using BRARERIX.Entity.Data;

namespace BRARERIX.Service.Analytics
{
    public partial class DropoutAnalyticsService : IDropoutAnalyticsService
    {
        private IDbContext Context;
        private IDataProvider _dataProvider;
        public DropoutAnalyticsService(IDbContext dbContext, IDataProvider dataProvider)
        {
            Context = dbContext;
            _dataProvider = dataProvider;
        }
    }
}
