/*
 * Extends IRepository<BatchFaculty> with a lookup by batch and class date and a queryable lookup
 * by faculty id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface IBatchFacultyService : BRARERIX.Entity.IRepository<BatchFaculty>
    {
        BatchFaculty GetFacultyByBatch(int batchId, DateTime classDate);
        IQueryable<BatchFaculty> GetByFacultyId(int facultyId);
    }
}
