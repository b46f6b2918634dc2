/*
 * Declares operations on RoundIntakeInterviewSchedule records and on IntakeInterivewCandidate
 * records: schedule reads with an include flag, single and list inserts, and deletion of either
 * one schedule or a list of candidates.
 */
using BRARERIX.Entity.Intake;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BRARERIX.Service.Intake
{
    public interface IRoundIntakeInterviewScheduleService
    {
        IQueryable<RoundIntakeInterviewSchedule> GetAll(bool include = false);
        IQueryable<IntakeInterivewCandidate> GetAllIntakeInterivewCandidatea(bool include = false);
        RoundIntakeInterviewSchedule GetById(int id);
        void Insert(RoundIntakeInterviewSchedule model);
        void Insert(List<RoundIntakeInterviewSchedule> model);
        void Update(RoundIntakeInterviewSchedule model);
        void Delete(RoundIntakeInterviewSchedule model);
        /// <summary>
        /// This overload removes IntakeInterivewCandidate records, not schedules, so it is not a
        /// list form of the Delete above.
        /// </summary>
        void Delete(List<IntakeInterivewCandidate> model);
        IQueryable<RoundIntakeInterviewSchedule> Search(Expression<Func<RoundIntakeInterviewSchedule, bool>> predicate, bool include = false);
    }
}
