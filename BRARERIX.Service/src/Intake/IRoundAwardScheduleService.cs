/*
 * Declares the create, read, update, delete and predicate-search operations for RoundAwardSchedule
 * records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRoundAwardScheduleService
    {
        /// <summary>
        /// Returns a query rather than a list, so nothing is fetched until the caller enumerates
        /// it.
        /// </summary>
        IQueryable<RoundAwardSchedule> GetAll();
        RoundAwardSchedule GetById(int id);
        void Insert(RoundAwardSchedule model);
        void Update(RoundAwardSchedule model);
        void Delete(RoundAwardSchedule model);
        IQueryable<RoundAwardSchedule> Search(Expression<Func<RoundAwardSchedule, bool>> predicate);
    }
}
