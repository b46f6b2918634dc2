/*
 * Declares list, lookup, insert, update and delete for Module records. GetAll returns a
 * materialized list.
 */
using System.Collections.Generic;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface IModuleService
    {
        List<Module> GetAll();
        Module GetById(int id); 
        void Insert(Module model);
        void Update(Module model);
        void Delete(Module model);
    }
}
