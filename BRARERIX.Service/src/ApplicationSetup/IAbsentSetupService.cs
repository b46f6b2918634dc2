/*
 * Declares AbsentSetup lookup and change operations; GetAll returns a query rather than a
 * materialized list.
 */
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public interface IAbsentSetupService
	{
		IQueryable<AbsentSetup> GetAll();
		AbsentSetup GetById(int id);
		void Insert(AbsentSetup model);
		void Update(AbsentSetup model);
		void Delete(AbsentSetup model);
	}
}
