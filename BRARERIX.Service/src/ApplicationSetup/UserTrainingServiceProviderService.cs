/*
 * Serves UserTrainingServiceProvider records through one injected repository. GetAll loads every
 * row into a list, GetById treats 0 as no record, and each write method rejects a null model with
 * ArgumentNullException before it calls the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public class UserTrainingServiceProviderService : IUserTrainingServiceProviderService
	{
        private IRepository<UserTrainingServiceProvider> userTrainingServiceProviderRepository;

        public UserTrainingServiceProviderService(IRepository<UserTrainingServiceProvider> userTrainingServiceProviderRepository)
        {
			this.userTrainingServiceProviderRepository = userTrainingServiceProviderRepository;
        }

		//Core Background Section
		public List<UserTrainingServiceProvider> GetAll()
		{
			// ToList runs the query at once, so every row is loaded even when the caller needs
			// only a few.
			return userTrainingServiceProviderRepository.GetAll().ToList();
		}

		public UserTrainingServiceProvider GetById(int id)
        {
            // An id of 0 returns null with no repository call.
            if (id == 0)
                return null;
			return userTrainingServiceProviderRepository.GetById(id);
        }

		public void Insert(UserTrainingServiceProvider model)
        {
            // The ArgumentNullException names the entity type, not the parameter model.
            if (model == null)
                throw new ArgumentNullException("UserTrainingServiceProvider");
			userTrainingServiceProviderRepository.Insert(model);
		}

		public void Update(UserTrainingServiceProvider model)
        {
            if (model == null)
                throw new ArgumentNullException("UserTrainingServiceProvider");
			userTrainingServiceProviderRepository.Update(model);
        }

		public void Delete(UserTrainingServiceProvider model)
        {
            if (model == null)
                throw new ArgumentNullException("UserTrainingServiceProvider");
			userTrainingServiceProviderRepository.Update(model);
        }
	}
}
