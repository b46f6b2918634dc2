/*
 * Declares the data-access contract for AptApplicantRoundExamRoomSeatPlan records: query all with
 * an optional include flag, fetch one record, insert, update, delete, and filter with a LINQ
 * predicate.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IAptApplicantRoundExamRoomSeatPlanService
    {
        IQueryable<AptApplicantRoundExamRoomSeatPlan> GetAll(bool include = false);
        /// <summary>
        /// A second single-record lookup that takes an int, separate from GetById. The contract
        /// does not say what comes back when no row matches.
        /// </summary>
        AptApplicantRoundExamRoomSeatPlan GetByApplicantId(int id);
        AptApplicantRoundExamRoomSeatPlan GetById(int id);
        void Insert(AptApplicantRoundExamRoomSeatPlan model);
        void Update(AptApplicantRoundExamRoomSeatPlan model);
        void Delete(AptApplicantRoundExamRoomSeatPlan model);
        IQueryable<AptApplicantRoundExamRoomSeatPlan> Search(Expression<Func<AptApplicantRoundExamRoomSeatPlan, bool>> predicate);
    }
}
