/*
 * Declares the placement contract: trainee communications, trainee placements, organizations and
 * their placement records, visits and visit feedback, trace categories and placement types.
 * Queryable members leave filtering to the caller, and list members return finished results. The
 * organization placement search also comes in two paged forms that return PagedList's IPagedList.
 * Most groups repeat the GetAll, GetById, Insert, Update, Delete and Search pattern, with the
 * group name in each member name to keep them apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Placement;
using BRARERIX.Entity.Transaction;
using PagedList;

namespace BRARERIX.Service.Placement
{
    public interface IPlacementService
    {
        /// <summary>
        /// include defaults to true here, the opposite of the trainee-batch GetAll flags, so
        /// callers get the include form unless they pass false.
        /// </summary>
        IQueryable<TraineeCommunicated> TraineeCommunicatedGetAll(bool include = true);
        TraineeCommunicated TraineeCommunicatedGetById(int id);
        void TraineeCommunicatedInsert(TraineeCommunicated model);
        void TraineeCommunicatedUpdate(TraineeCommunicated model);
        void TraineeCommunicatedDelete(TraineeCommunicated model);
        List<TraineeCommunicated> TraineeCommunicatedSearch(Expression<Func<TraineeCommunicated, bool>> predicate, bool include = true);


        IQueryable<TraineePlacement> GetAll();
        TraineePlacement GetById(int id);
        void Insert(TraineePlacement model);
        void Update(TraineePlacement model);
        void Delete(TraineePlacement model);
        List<TraineePlacement> Search(Expression<Func<TraineePlacement, bool>> predicate);
        /// <summary>
        /// The nullable placedOnly and date-range parameters have no default and must be passed,
        /// even as null. The int filters default to 0, so a caller that omits them passes 0 for
        /// each.
        /// </summary>
        List<TraineePlacement> PlacementStatus(
            int roundId, 
            int batchId, 
            bool? placedOnly,
            DateTime? fromDate,
            DateTime? toDate,
            DateTime? fromCreateDate,
            DateTime? toCreateDate,
            int salaryFrom = 0,
            int salaryTo = 0,
            int jobSource = 0,
            int jobSector = 0,
            int organizationId = 0, 
            int jobType = 0
            );
        /// <summary>
        /// courseId is optional and defaults to null, so callers can run the query with or without
        /// a course.
        /// </summary>
        IQueryable<Trainee> YetToPlacement(int? courseId = null);
        IQueryable<Organization> GetAllOrganization();
        List<Organization> SearchOrganization(Expression<Func<Organization, bool>> predicate);
        /// <summary>
        /// Returns IEnumerable, so any further LINQ applied to the result runs in memory and is not
        /// composed into the query.
        /// </summary>
        IEnumerable<PlacementSummary> PlacementSummary();
        OrganizationPlacement GetByIdPlacement(int id);
        void InsertPlacement(OrganizationPlacement model);
        void UpdatePlacement(OrganizationPlacement model);
        void DeletePlacement(OrganizationPlacement model);
        IQueryable<OrganizationPlacement> GetAllOrganizationPlacement();
        List<OrganizationPlacement> SearchOrganizationPlacement(Expression<Func<OrganizationPlacement, bool>> predicate);
        /// <summary>
        /// pageNo and pageSize pick the page. The predicate defaults to null, so this overload can
        /// be called with paging arguments alone.
        /// </summary>
        IPagedList<OrganizationPlacement> SearchOrganizationPlacement(int pageNo, int pageSize, Expression<Func<OrganizationPlacement, bool>> predicate = null);
        /// <summary>
        /// Keyword-driven paged form. Status defaults to 0, CompanyTypeId to null and both required
        /// flags to false, while the two activity dates are nullable but must be passed.
        /// </summary>
        IPagedList<OrganizationPlacement> SearchOrganizationPlacement(int pageNo, int pageSize, string searchKeyword, DateTime? NoActivityAfter, DateTime? ActivityAfter, int Status = 0, int? CompanyTypeId = null, bool emailRequired = false, bool contactPersonRequired = false);
        
        #region OrganizationVisit
        IQueryable<OrganizationVisit> OrganizationVisitGetAll();
        OrganizationVisit OrganizationVisitGetById(int id);
        void OrganizationVisitInsert(OrganizationVisit model);
        void OrganizationVisitUpdate(OrganizationVisit model);
        void OrganizationVisitDelete(OrganizationVisit model);
        List<OrganizationVisit> OrganizationVisitSearch(Expression<Func<OrganizationVisit, bool>> predicate);
        #endregion
        
        #region OrganizationFeedbackCategory
        IQueryable<OrganizationFeedbackCategory> OrganizationFeedbackCategoryGetAll();
        OrganizationFeedbackCategory OrganizationFeedbackCategoryGetById(int id);        
        void OrganizationFeedbackCategoryInsert(OrganizationFeedbackCategory model);
        void OrganizationFeedbackCategoryUpdate(OrganizationFeedbackCategory model);
        #endregion

        #region OrganizationVisitFeedback
        IQueryable<OrganizationVisitFeedback> OrganizationVisitFeedbackGetAll();
        /// <summary>
        /// Deletes feedback by visit id rather than by entity. Feedback has no insert or update
        /// here.
        /// </summary>
        void OrganizationVisitFeedbackDeleteByVisitId(int id);
        #endregion

        #region TraineeTraceCategory
        IQueryable<TraineeTraceCategory> TraineeTraceCategoryGetAll();
        TraineeTraceCategory TraineeTraceCategoryGetById(int id);
        void TraineeTraceCategoryInsert(TraineeTraceCategory model);
        void TraineeTraceCategoryUpdate(TraineeTraceCategory model);
        void TraineeTraceCategoryDelete(TraineeTraceCategory model);
        List<TraineeTraceCategory> TraineeTraceCategorySearch(Expression<Func<TraineeTraceCategory, bool>> predicate);
        #endregion


        /// <summary>
        /// Returns the trainees of a batch as a materialized list.
        /// </summary>
        List<Trainee> ContinuedTrainees(int batchId);
        OrganizationPlacementType GetByIdOrganizationPlacementType(int id);
        void InsertOrganizationPlacementType(OrganizationPlacementType model);
        void UpdateOrganizationPlacementType(OrganizationPlacementType model);

        void DeleteOrganizationPlacementType(OrganizationPlacementType model);


        IQueryable<OrganizationPlacementType> GetAllOrganizationPlacementType();
        IQueryable<OrganizationPlacementType> SearchOrganizationPlacementType(Expression<Func<OrganizationPlacementType, bool>> predicate);
    }
}
