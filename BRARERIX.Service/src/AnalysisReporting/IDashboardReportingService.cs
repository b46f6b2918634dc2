/*
 * Declares the dashboard contract: FinancialCost lookup, change and search operations, plus four
 * report queries that return lists, three of them bounded by a from/to pair of round ids or of
 * years and months.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Reporting;

namespace BRARERIX.Service.AnalysisReporting
{
    public interface IDashboardReportingService
    {
        IQueryable<FinancialCost> FinancialCostGetAll();
        FinancialCost FinancialCostGetById(int id);
        void FinancialCostInsert(FinancialCost model);
        void FinancialCostUpdate(FinancialCost model);
        void FinancialCostDelete(FinancialCost model);
        IQueryable<FinancialCost> FinancialCostSearch(Expression<Func<FinancialCost, bool>> predicate);
        IList<TraineeWithdrawnForPaiChart> TraineeWidrawnforPaichart(int fromRoundId, int toRoundId);
        IList<FacultyInRunningBatch> FacultyInRunningBatch();
        /// <summary>
        /// Years come before months in this signature, so an implementer must map each value to its
        /// matching report parameter.
        /// </summary>
        IList<RoundMonthWiseFinancialStatment> RoundMonthFinancialStatment(int fromYear, int toYear, int fromMonth, int toMonth);
        IList<TraineeAssignByRoundStatement> TraineeAssignByRound(int fromRound, int toRound);

    }
}
