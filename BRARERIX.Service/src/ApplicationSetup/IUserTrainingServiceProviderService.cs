/*
 * Declares lookup and change operations for UserTrainingServiceProvider records keyed by an
 * integer id, with GetAll returning a loaded List.
 */
using System.Collections.Generic;
using BRARERIX.Entity;
using BRARERIX.Entity.ApplicationSetup;

namespace BRARERIX.Service.ApplicationSetup
{
	public interface IUserTrainingServiceProviderService
	{
		List<UserTrainingServiceProvider> GetAll();
		UserTrainingServiceProvider GetById(int id);
		void Insert(UserTrainingServiceProvider model);
		void Update(UserTrainingServiceProvider model);
		void Delete(UserTrainingServiceProvider model);
	}
}
