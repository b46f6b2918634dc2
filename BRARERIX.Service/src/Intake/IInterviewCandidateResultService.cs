/*
 * Declares operations on InterviewCandidateResult records and also exposes reads of
 * IntakeInterivewCandidate records. Update accepts one result or a list, and two yes/no checks are
 * keyed by an int id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public interface IInterviewCandidateResultService
    {
        IQueryable<InterviewCandidateResult> GetAll(bool include = false);
        InterviewCandidateResult GetById(int id);
        /// <summary>
        /// Returns an IntakeInterivewCandidate, not a result, so this service reads interview
        /// candidate data as well as results.
        /// </summary>
        IntakeInterivewCandidate GetIntakeInterivewCandidateByCandidateId(int id);
        IQueryable<IntakeInterivewCandidate> GetIntakeInterivewCandidateGetAll(bool include = false);
        void Insert(InterviewCandidateResult model);
        void Update(InterviewCandidateResult model);
        void Update(List<InterviewCandidateResult> model);
        void Delete(InterviewCandidateResult model);
       IQueryable<InterviewCandidateResult> Search(Expression<Func<InterviewCandidateResult, bool>> predicate);
       /// <summary>
       /// IsInterviewee and AlreadyExist both answer a yes/no question for an int id, without
       /// loading the record for the caller.
       /// </summary>
       bool IsInterviewee(int id);
       bool AlreadyExist(int id);
    }
}
