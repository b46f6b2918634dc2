/*
 * Passes AbsentSetup reads and writes straight to one injected repository and adds only guard
 * checks: an id of 0 reads as null, and a null model throws ArgumentNullException.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public class AbsentSetupService : IAbsentSetupService
	{
        private IRepository<AbsentSetup> absentSetupRepository;

        public AbsentSetupService(IRepository<AbsentSetup> absentSetupRepository)
        {
			this.absentSetupRepository = absentSetupRepository;
        }

		//Core Background Section
		public IQueryable<AbsentSetup> GetAll()
		{
			// The repository query is returned as it is, so callers can add further filters to it.
			return absentSetupRepository.GetAll();
		}

		public AbsentSetup GetById(int id)
        {
            // Zero is treated as no id and returns null without a repository call.
            if (id == 0)
                return null;
			return absentSetupRepository.GetById(id);
        }

		public void Insert(AbsentSetup model)
        {
            if (model == null)
                throw new ArgumentNullException("AbsentSetup");
			absentSetupRepository.Insert(model);
		}

		public void Update(AbsentSetup model)
        {
            if (model == null)
                throw new ArgumentNullException("AbsentSetup");

			absentSetupRepository.Update(model);
        }

		public void Delete(AbsentSetup model)
        {
            if (model == null)
                throw new ArgumentNullException("AbsentSetup");

			absentSetupRepository.Delete(model);
        }
	}
}
