/*
 * Declares the create, read, update, delete and predicate-search operations for
 * RoundAptitudeTestShchedule records.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRoundAptitudeTestShcheduleService
    {
        IQueryable<RoundAptitudeTestShchedule> GetAll();
        /// <summary>
        /// Returns a single schedule by id. A missing id is handled by the implementation, not by
        /// the contract.
        /// </summary>
        RoundAptitudeTestShchedule GetById(int id);
        void Insert(RoundAptitudeTestShchedule model);
        void Update(RoundAptitudeTestShchedule model);
        void Delete(RoundAptitudeTestShchedule model);
        IQueryable<RoundAptitudeTestShchedule> Search(Expression<Func<RoundAptitudeTestShchedule, bool>> predicate);
    }
}
