/*
 * Repository service for enlistment apply details, adding no members beyond what the base service
 * provides for the context.
 */
using BRARERIX.Entity.Enlistment;
using BRARERIX.Data;

namespace BRARERIX.Service.Enlistment
{
    public class TspEnlistmentApplyService : BRARERIX.Data.RepositoryService<TspEnlistmentApplyDetail>, ITspEnlistmentApplyService
    {
        public TspEnlistmentApplyService(IDbContext dbContext)
            : base(dbContext)
        {
        }
    }
}
