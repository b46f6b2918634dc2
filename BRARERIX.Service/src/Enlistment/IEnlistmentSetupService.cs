using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Enlistment;

namespace BRARERIX.Service.Enlistment
{
    /// <summary>
    /// Also a repository of enlistment setups. GetEnlistmentSetup takes no key and returns one
    /// setup entity. Lab item setups are looked up by the id of that setup.
    /// </summary>
    public interface IEnlistmentSetupService : IRepository<TspEnlistmentSetup>
    {
        /// <summary>
        /// Gets the TSP enlistment setup
        /// </summary>
        /// <returns>TspEnlistmentSetup entity detail</returns>
        TspEnlistmentSetup GetEnlistmentSetup();

        ///<summary>
        /// get all Tsp_Lab_Item_Setup from TspEnlistmentSetup.
        ///</summary>
        /// <returns>Tsp Labs Setup List</returns>
        IQueryable<TspLabItemSetup> GetTspLabItemSetupByEnlistmentSetupId(int tspEnlistmentSetupId);
    }
}
