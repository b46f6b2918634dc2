/*
 * Declares access to RoundAptitudeTestSeatPlan records, with an include flag on reads and single
 * and list forms of Insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public interface IRoundAptitudeTestSeatPlanService
    {
        IQueryable<RoundAptitudeTestSeatPlan> GetAll(bool include = false);
        RoundAptitudeTestSeatPlan GetById(int id);
        void Insert(RoundAptitudeTestSeatPlan model);
        void Insert(List<RoundAptitudeTestSeatPlan> model);
        void Update(RoundAptitudeTestSeatPlan model);
        void Delete(RoundAptitudeTestSeatPlan model);
        /// <summary>
        /// Unlike several sibling services, Search also carries the include flag, defaulting to
        /// false.
        /// </summary>
        IQueryable<RoundAptitudeTestSeatPlan> Search(Expression<Func<RoundAptitudeTestSeatPlan, bool>> predicate, bool include = false);
    }
}
