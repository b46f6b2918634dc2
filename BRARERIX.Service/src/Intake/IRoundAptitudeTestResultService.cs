/*
 * Declares access to RoundAptitudeTestResult records. Reads take an optional include flag, and a
 * separate query returns the non-duplicate candidates for a given round id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public interface IRoundAptitudeTestResultService
    {
        IQueryable<RoundAptitudeTestResult> GetAll(bool include = false);
        /// <summary>
        /// Takes the round id first and then the include flag, which defaults to false, as it does
        /// on GetAll and Search.
        /// </summary>
        IQueryable<RoundAptitudeTestResult> GetNonDuplcateCandidates(int roundId, bool include = false);
        RoundAptitudeTestResult GetById(int id);
        void Insert(RoundAptitudeTestResult model);
        void Insert(List<RoundAptitudeTestResult> model);
        void Update(RoundAptitudeTestResult model);
        void Delete(RoundAptitudeTestResult model);
        IQueryable<RoundAptitudeTestResult> Search(Expression<Func<RoundAptitudeTestResult, bool>> predicate, bool include = false);
    }
}
