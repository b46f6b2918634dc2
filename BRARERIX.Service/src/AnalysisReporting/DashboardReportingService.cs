/*
 * Serves dashboard data through two paths: FinancialCost rows go through a generic repository,
 * while the four report methods wrap their arguments as named parameters with the data provider
 * and run a stored procedure through the database context, returning its rows as typed lists. The
 * three dependencies set in the constructor are the only shared state, and the methods need no
 * particular call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Common;
using BRARERIX.Entity.Data;
using BRARERIX.Entity.Reporting;

namespace BRARERIX.Service.AnalysisReporting
{
    public class DashboardReportingService : IDashboardReportingService
    {
        private IDbContext Context;
        private IDataProvider _dataProvider;
        private IRepository<FinancialCost> _financialCostRepository;
        #region Constructor
        public DashboardReportingService(IDbContext dbContext, IDataProvider dataProvider, IRepository<FinancialCost> financialCostRepository)
        {
            Context = dbContext;
            _dataProvider = dataProvider;
            _financialCostRepository = financialCostRepository;
        }
        #endregion

        #region Service Methods
        public IQueryable<FinancialCost> FinancialCostGetAll()
        {
            return _financialCostRepository.Table;
        }

        public FinancialCost FinancialCostGetById(int id)
        {
            // An id of 0 returns null without a repository lookup, so callers must handle a null
            // result.
            if (id == 0) { return null; }
            return _financialCostRepository.GetById(id);
        }

        public void FinancialCostInsert(FinancialCost model)
        {
            // A null model throws before the repository is touched; the exception carries the
            // entity type name rather than the parameter name model.
            if (model == null)
                throw new ArgumentNullException("FinancialCost");
            _financialCostRepository.Insert(model);
        }

        public void FinancialCostUpdate(FinancialCost model)
        {
            if (model == null)
                throw new ArgumentNullException("FinancialCost");
            _financialCostRepository.Update(model);
        }

        public void FinancialCostDelete(FinancialCost model)
        {
            if (model == null)
                throw new ArgumentNullException("FinancialCost");
            _financialCostRepository.Delete(model);
        }

        //Search
        public IQueryable<FinancialCost> FinancialCostSearch(Expression<Func<FinancialCost, bool>> predicate)
        {
            // The predicate is passed through unchanged, so callers can express any filter over
            // FinancialCost.
            return _financialCostRepository.Search(predicate);
        }

        public IList<TraineeWithdrawnForPaiChart> TraineeWidrawnforPaichart(int fromRoundId, int toRoundId)
        {
            var fromRound = _dataProvider.GetInt32Parameter("fromRound", fromRoundId);
            var toRound = _dataProvider.GetInt32Parameter("toRound", toRoundId);
            // A third string parameter named Rounds is sent with a null value, after the from and
            // to round ids.
            var rounds = _dataProvider.GetStringParameter("Rounds", null);

            var storedProc = "WithdrawnTrainee_Exam_Absent";
            return this.Context.ExecuteStoredProcedureList<TraineeWithdrawnForPaiChart>(storedProc, fromRound, toRound, rounds);
        }


        public IList<FacultyInRunningBatch> FacultyInRunningBatch()
        {
            var storedProc = "FacultyInRunningBatch";
            // The procedure is run with no parameters, so its result depends only on the data at
            // call time.
            return this.Context.ExecuteStoredProcedureList<FacultyInRunningBatch>(storedProc);
        }

        public IList<RoundMonthWiseFinancialStatment> RoundMonthFinancialStatment(int fromYear, int toYear, int fromMonth, int toMonth)
        { 
            // The method takes years first, but the parameters are built and passed months first;
            // for example, a call with (2020, 2021, 1, 6) sends fromMonth 1, toMonth 6, fromYear
            // 2020, toYear 2021.
            var vFromMonth = _dataProvider.GetInt32Parameter("fromMonth", fromMonth);
            var vToMonth= _dataProvider.GetInt32Parameter("toMonth", toMonth);
            var vFromYear = _dataProvider.GetInt32Parameter("fromYear", fromYear);
            var vToYear = _dataProvider.GetInt32Parameter("toYear", toYear);

            var storedProc = "RoundMonthWiseFinancialStatment";
            return this.Context.ExecuteStoredProcedureList<RoundMonthWiseFinancialStatment>(storedProc, vFromMonth, vToMonth, vFromYear, vToYear);
        }

         
        public IList<TraineeAssignByRoundStatement> TraineeAssignByRound(int fromRound,int toRound) {

            // Both round ids are wrapped as named Int32 parameters and passed in the order
            // fromRound, then toRound.
            var vFromRound = _dataProvider.GetInt32Parameter("fromRound", fromRound);
            var vToRound = _dataProvider.GetInt32Parameter("toRound", toRound); 

            var storedProc = "TraineeAssignByRound";
            return this.Context.ExecuteStoredProcedureList<TraineeAssignByRoundStatement>(storedProc, vFromRound, vToRound);
        }
        #endregion

    }
}
