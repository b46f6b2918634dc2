/*
 * Stores and reads aptitude test seat plans through one injected repository. GetAll and Search can
 * optionally eager-load each plan's exam room seat record and its aptitude test schedule, and
 * Search applies the caller's predicate on top of that query. Single and list inserts, updates and
 * deletes reject null with ArgumentNullException and otherwise delegate to the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public class RoundAptitudeTestSeatPlanService : IRoundAptitudeTestSeatPlanService
    {
        private IRepository<RoundAptitudeTestSeatPlan> _roundAptitudeTestSeatPlanRepository;
        public RoundAptitudeTestSeatPlanService(IRepository<RoundAptitudeTestSeatPlan> roundAptitudeTestSeatPlanRepository)
        {
            _roundAptitudeTestSeatPlanRepository = roundAptitudeTestSeatPlanRepository;
        }

        #region IRoundAptitudeTestSeatPlan Members

         /// <summary>
        /// Gets the list of all RoundAptitudeTestSeatPlan...
        /// </summary>
        public IQueryable<RoundAptitudeTestSeatPlan> GetAll(bool include = false)
        {
            var query = _roundAptitudeTestSeatPlanRepository.Table;
            // With include true, Entity Framework's Include brings each plan's ExamRoomSeatBhaban
            // and RoundAptitudeTestShchedule in the same query. Otherwise the bare table query is
            // returned.
            if (include)
            {
                query = query
                    .Include(x => x.ExamRoomSeatBhaban)
                    .Include(x => x.RoundAptitudeTestShchedule);

            }
            return query;
        }

        /// <summary>
        /// Gets the RoundAptitudeTestSeatPlan by its id.
        /// </summary>
        public RoundAptitudeTestSeatPlan GetById(int id)
        {
            // Zero yields null with no repository call. Other ids go to the repository.
            if (id == 0)
            {
                return null;
            }
            return _roundAptitudeTestSeatPlanRepository.GetById(id);
        }

        /// <summary>
        /// Inserts the RoundAptitudeTestSeatPlan...
        /// </summary>
        public void Insert(RoundAptitudeTestSeatPlan model)
        {
            if (model == null)
            {
                // The model is checked before the repository sees it, so a null plan is never
                // written.
                throw new ArgumentNullException("Round Aptitude TestSeat Plan");
            }

            _roundAptitudeTestSeatPlanRepository.Insert(model);
        }

        /// <summary>
        /// Inserts the RoundAptitudeTestSeatPlan...
        /// </summary>
        public void Insert(List<RoundAptitudeTestSeatPlan> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Round Aptitude TestSeat Plan");
            }

            // The whole list goes in one call. Only a null list is checked, not its elements.
            _roundAptitudeTestSeatPlanRepository.Insert(model);
        }



        /// <summary>
        /// Gets the list of all RoundAptitudeTestSeatPlan matched with Specified predicate conditions.
        /// </summary>
        public IQueryable<RoundAptitudeTestSeatPlan> Search(Expression<Func<RoundAptitudeTestSeatPlan, bool>> predicate, bool include = false)
        {
            // Starts from Table and repeats GetAll's include step. For the same flag, filtered and
            // unfiltered reads therefore carry the same related data.
            var query = _roundAptitudeTestSeatPlanRepository.Table;
            if (include)
            {
                query = query
                    .Include(x => x.ExamRoomSeatBhaban)
                    .Include(x => x.RoundAptitudeTestShchedule);

            }
            // The predicate has no null check here. Queryable.Where throws ArgumentNullException
            // for a null expression, so callers must always pass one.
            query = query.Where(predicate);
            return query;
        }

        /// <summary>
        /// Updates the RoundAptitudeTestSeatPlan...
        /// </summary>
        public void Update(RoundAptitudeTestSeatPlan model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Round Aptitude TestSeat Plan");
            }

            _roundAptitudeTestSeatPlanRepository.Update(model);
        }

        /// <summary>
        /// Deletes the RoundAptitudeTestSeatPlan...
        /// </summary>
        public void Delete(RoundAptitudeTestSeatPlan model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("Round Aptitude TestSeat Plan");
            }

            _roundAptitudeTestSeatPlanRepository.Delete(model);
        }
        #endregion


        
    }
}
