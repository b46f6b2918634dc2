using BRARERIX.Entity;
using BRARERIX.Entity.Enlistment;

namespace BRARERIX.Service.Enlistment
{
    /// <summary>
    /// Repository of TSP enlistment apply details.
    /// </summary>
    public interface ITspEnlistmentApplyService : IRepository<TspEnlistmentApplyDetail>
    {
    }
}
