/*
 * Gives create, read, update and delete access to round award schedules through one repository,
 * throwing on null entities and returning null for id 0. GetAll and Search hand back IQueryable,
 * so filtering or paging that callers add is composed into the same query.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;
using System.Data.Entity;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public class RoundAwardScheduleService : IRoundAwardScheduleService
    {
        #region Construction 

        private IRepository<BRARERIX.Entity.Intake.RoundAwardSchedule> _roundAwardScheduleRepository;

        public RoundAwardScheduleService(IRepository<BRARERIX.Entity.Intake.RoundAwardSchedule> roundAwardScheduleRepository)
        {
            this._roundAwardScheduleRepository = roundAwardScheduleRepository;
            
        }
        #endregion


        public void Delete(RoundAwardSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAwardSchedule");
            }
            _roundAwardScheduleRepository.Delete(model);
        }

        public IQueryable<RoundAwardSchedule> GetAll()
        {
            return _roundAwardScheduleRepository.GetAll();
        }

        public RoundAwardSchedule GetById(int id)
        {
            // Zero is treated as no id and yields null without a lookup.
            if (id == 0)
                return null;

            return _roundAwardScheduleRepository.GetById(id);
        }

        public void Insert(RoundAwardSchedule model)
        {
            if (model == null)
            {
                // Throwing here keeps a null entity from reaching the repository; Delete, Insert
                // and Update share this guard.
                throw new ArgumentNullException("RoundAwardSchedule");
            }
            _roundAwardScheduleRepository.Insert(model);
        }

        public IQueryable<RoundAwardSchedule> Search(Expression<Func<RoundAwardSchedule, bool>> predicate)
        {
            // The expression predicate is composed onto GetAll through Queryable.Where, so nothing
            // executes until the caller enumerates the result.
            return _roundAwardScheduleRepository.GetAll().Where(predicate);
        }

        public void Update(RoundAwardSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("RoundAwardSchedule");
            }
            _roundAwardScheduleRepository.Update(model);
        }        
    }
}
