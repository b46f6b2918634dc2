/*
 * Wraps a generic repository of applicant seat-plan records with null-guarded insert, update and
 * delete calls, and with queries that return IQueryable so callers can keep adding filters before
 * anything runs against the database. Reads go straight to the repository's table or, when asked,
 * eager-load the candidate, its round seat plan and that plan's room and schedule. An id of zero
 * is answered with null without touching the repository.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Data;
using BRARERIX.Entity;
using BRARERIX.Entity.Intake;

namespace BRARERIX.Service.Intake
{
    public class AptApplicantRoundExamRoomSeatPlanService : IAptApplicantRoundExamRoomSeatPlanService
    {
        /// <summary>
        /// The only state, set once by the constructor; every method forwards to this repository.
        /// </summary>
        private readonly IRepository<AptApplicantRoundExamRoomSeatPlan> _aptApplicantRoundExamRoomSeatPlanRepository;

        public AptApplicantRoundExamRoomSeatPlanService(IRepository<AptApplicantRoundExamRoomSeatPlan> aptApplicantRoundExamRoomSeatPlanRepository)
        {
            _aptApplicantRoundExamRoomSeatPlanRepository = aptApplicantRoundExamRoomSeatPlanRepository;
        }
        /// <summary>
        /// Delete AptApplicantRoundExamRoomSeatPlan
        /// </summary>
        /// <param name="model"></param>
        public void Delete(AptApplicantRoundExamRoomSeatPlan model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AptApplicantRoundExamRoomSeatPlan");
            }
            _aptApplicantRoundExamRoomSeatPlanRepository.Delete(model);
        }

        /// <summary>
        /// The query is returned unexecuted. With include true, Entity Framework loads the
        /// candidate and the seat plan with its two nested navigations in the same query; each
        /// nested path also loads the seat plan it passes through.
        /// </summary>
        public IQueryable<AptApplicantRoundExamRoomSeatPlan> GetAll(bool include = false)
        {
            var data = _aptApplicantRoundExamRoomSeatPlanRepository.Table;
            if (include)
            {
                data = data.Include(x => x.CandidateInformation)
                    .Include(x => x.RoundAptitudeTestSeatPlan)
                    .Include(x => x.RoundAptitudeTestSeatPlan.ExamRoomSeatBhaban)
                    .Include(x=>x.RoundAptitudeTestSeatPlan.RoundAptitudeTestShchedule);
            }
            return data;
        }

        /// <summary>
        /// Get AptApplicantRoundExamRoomSeatPlan By Applicant Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AptApplicantRoundExamRoomSeatPlan GetByApplicantId(int id)
        {
            // Zero is answered with null without querying, the same as GetById.
            if (id == 0)
            {
                return null;
            }
            // Looks up by candidate id, not by the seat plan's own key. No order is applied, so
            // with several seat plans for one candidate the first row the database yields is
            // returned, and null when there is none.
            return _aptApplicantRoundExamRoomSeatPlanRepository.Table.Where(x => x.CandidateInformationId == id).FirstOrDefault();
        }

        /// <summary>
        /// Get AptApplicantRoundExamRoomSeatPlan By Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AptApplicantRoundExamRoomSeatPlan GetById(int id)
        {
            if (id == 0)
            {
                return null;
            }
            return _aptApplicantRoundExamRoomSeatPlanRepository.GetById(id);
        }
        /// <summary>
        /// Insert AptApplicantRoundExamRoomSeatPlan
        /// </summary>
        /// <param name="model"></param>
        public void Insert(AptApplicantRoundExamRoomSeatPlan model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AptApplicantRoundExamRoomSeatPlan");
            }
            _aptApplicantRoundExamRoomSeatPlanRepository.Insert(model);
        }

        /// <summary>
        /// Only a null list is refused; an empty list goes to the repository as it is.
        /// </summary>
        public void Insert(List<AptApplicantRoundExamRoomSeatPlan> model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AptApplicantRoundExamRoomSeatPlan");
            }
            _aptApplicantRoundExamRoomSeatPlanRepository.Insert(model);
        }

        public IQueryable<AptApplicantRoundExamRoomSeatPlan> Search(Expression<Func<AptApplicantRoundExamRoomSeatPlan, bool>> predicate)
        {
            // A null predicate returns every row through GetAll instead of passing null to Search,
            // so callers can forward an optional filter directly.
            return predicate == null ? _aptApplicantRoundExamRoomSeatPlanRepository.GetAll() : _aptApplicantRoundExamRoomSeatPlanRepository.Search(predicate);
        }
        /// <summary>
        /// Update AptApplicantRoundExamRoomSeatPlan
        /// </summary>
        /// <param name="model"></param>
        public void Update(AptApplicantRoundExamRoomSeatPlan model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("AptApplicantRoundExamRoomSeatPlan");
            }
            _aptApplicantRoundExamRoomSeatPlanRepository.Update(model);
        }
    }
}
