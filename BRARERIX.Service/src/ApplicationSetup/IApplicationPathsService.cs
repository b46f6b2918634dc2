/*
 * Declares ApplicationPaths lookup and change operations, with GetAll returning a fully loaded
 * List rather than a query.
 */
using System.Collections.Generic;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public interface IApplicationPathsService
	{
		List<ApplicationPaths> GetAll();
		ApplicationPaths GetById(int id);
		void Insert(ApplicationPaths model);
		void Update(ApplicationPaths model);
		void Delete(ApplicationPaths model);
	}
}
