/*
 * Wraps the TSP manager repository with null checks on writes and eager loading on listing. GetAll
 * loads each manager's trainee and provider and returns a deferred query over non-deleted rows.
 * Search and GetById do not apply that Deleted filter. Delete saves the model through Update, like
 * any other edit.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Participant;
using System.Linq.Expressions;
using System.Data.Entity;

namespace BRARERIX.Service.Participant
{
    public class TspManagerService : ITspManagerService
    {
        private IRepository<TspManager> tspRepository;
        
        public TspManagerService(IRepository<TspManager> tspRepository)
        {
            this.tspRepository = tspRepository;
        }
        
        public IQueryable<TspManager> GetAll()
        {
            return tspRepository.Table.Include(x=>x.Trainee).Include(x=>x.TrainingServiceProvider).Where(x=>!x.Deleted);
        }

        public TspManager GetById(int id)
        {
            // An id of 0 returns null without touching the repository.
            if (id == default(int))
                return null;
            return tspRepository.GetById(id);
        }

        public void Insert(TspManager model)
        {
            if (model == null)
                throw new ArgumentNullException("TspManager");
            tspRepository.Insert(model);
        }

        public void Update(TspManager model)
        {
            if (model == null)
                throw new ArgumentNullException("TspManager");
            tspRepository.Update(model);
        }

        public void Delete(TspManager model)
        {
            if (model == null)
                throw new ArgumentNullException("TspManager");
            tspRepository.Update(model);
        }

        public IQueryable<TspManager> Search(Expression<Func<TspManager, bool>> predicate)
        {
            return tspRepository.Search(predicate);
        }
    }
}
