/*
 * Declares create, read, update, delete and predicate search for TspManager records. GetAll and
 * Search both return queryables that the caller can filter further.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Participant
{
    public interface ITspManagerService
    {
        IQueryable<TspManager> GetAll();
        TspManager GetById(int id);
        void Insert(TspManager model);
        void Update(TspManager model);
        void Delete(TspManager model);
        IQueryable<TspManager> Search(Expression<Func<TspManager, bool>> predicate);
    }
}
