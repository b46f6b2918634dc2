/*
 * Serves ApplicationPaths records through one injected repository. GetAll loads the rows into a
 * list, GetById treats 0 as no record, and each write method rejects a null model before it calls
 * the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public class ApplicationPathsService : IApplicationPathsService
	{
        private IRepository<ApplicationPaths> applicationPathsrepository;

        public ApplicationPathsService(IRepository<ApplicationPaths> applicationPathsrepository)
        {
			this.applicationPathsrepository = applicationPathsrepository;
        }

		//Core Background Section
		public List<ApplicationPaths> GetAll()
		{
			// ToList reads every ApplicationPaths row into memory, so callers get a finished list
			// rather than a query they can narrow further.
			return applicationPathsrepository.GetAll().ToList();
		}

		public ApplicationPaths GetById(int id)
        {
            // An id of 0 short-circuits to null with no lookup.
            if (id == 0)
                return null;
			return applicationPathsrepository.GetById(id);
        }

		public void Insert(ApplicationPaths model)
        {
            // Null is rejected here so the repository never receives it; the exception carries the
            // entity type name as its parameter name.
            if (model == null)
                throw new ArgumentNullException("ApplicationPaths");
			applicationPathsrepository.Insert(model);
		}

		public void Update(ApplicationPaths model)
        {
            if (model == null)
                throw new ArgumentNullException("ApplicationPaths");
			applicationPathsrepository.Update(model);
        }

		public void Delete(ApplicationPaths model)
        {
            if (model == null)
                throw new ArgumentNullException("ApplicationPaths");
			applicationPathsrepository.Delete(model);
        }
	}
}
