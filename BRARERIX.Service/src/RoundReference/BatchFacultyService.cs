using BRARERIX.Data;
using System;
using System.Linq;
using BRARERIX.Entity.RoundReference;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
namespace BRARERIX.Service.RoundReference
{
    public class BatchFacultyService : RepositoryService<BatchFaculty>, IBatchFacultyService
    {
        public BatchFacultyService(IDbContext context): base(context)
	    {

	    }
        public BatchFaculty GetFacultyByBatch(int batchId,DateTime classDate)
        {
            // Picks the assignment in effect on classDate: the latest start date among those
            // starting on or before it; returns null when none has started by then.
            return GetAll().Include(X =>X.Batch).Include(x => x.Faculty).Where(x => x.BatchId == batchId && x.ClassStartDate<=classDate).OrderByDescending(x => x.ClassStartDate).FirstOrDefault();

        }
        /// <summary>
        /// Returns an unexecuted query, so callers can filter further; Batch, its RoundCourse and
        /// Module load with it.
        /// </summary>
        public IQueryable<BatchFaculty> GetByFacultyId(int facultyId)
        {
            return GetAll().Include(x => x.Batch.RoundCourse).Include(X => X.Batch).Include(x => x.Module).Where(x => x.FacultyId == facultyId);
                

        }

    }
}
