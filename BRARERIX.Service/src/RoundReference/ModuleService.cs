/*
 * Thin service over the module repository with no caching. GetAll loads every module into a list
 * on each call, GetById returns null for id 0 without a lookup, and each write method throws
 * ArgumentNullException for a null model before delegating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public class ModuleService : IModuleService
    {
        #region Fields

        IRepository<Module> moduleRepository;

        #endregion

        public ModuleService(IRepository<Module> moduleRepository)
        {
            this.moduleRepository = moduleRepository;
        }

        #region Module

        public List<Module> GetAll()
        {
            // ToList runs the query at once, so every call reads all modules from the store.
            return moduleRepository.GetAll().ToList();
        }

        public Module GetById(int id)
        {
            if (id == 0)
                return null;
            //return
            return moduleRepository.GetById(id);
        }

        public void Insert(Module model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("Module");
            //insert
            moduleRepository.Insert(model);

        }

        public void Update(Module model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Module");

            //Update
            moduleRepository.Update(model);

        }

        public void Delete(Module model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Module");

            //delete 
            moduleRepository.Update(model);
        }

        #endregion
    }
}
