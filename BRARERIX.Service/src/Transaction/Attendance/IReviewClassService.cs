/*
 * Contract for ReviewClass records keyed by long ids: read, single and bulk insert, update and
 * delete, with no search method.
 */
namespace BRARERIX.Service.Transaction.Attendance
{
    using System.Collections.Generic;
    using System.Linq;
    using BRARERIX.Entity.ApplicationSetup;
    using BRARERIX.Entity.Transaction.Attendance;
    using System.Linq.Expressions;

    public interface IReviewClassService
    {
        IQueryable<ReviewClass> GetAll();
        ReviewClass GetById(long id);
        void Insert(ReviewClass model);
        /// <summary>
        /// Bulk overload so a set of review classes can be added in one call.
        /// </summary>
        void Insert(List<ReviewClass> models);
        void Update(ReviewClass model);
        void Delete(ReviewClass model);

    }
}
