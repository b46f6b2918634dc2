/*
 * Declares CourseExamination lookup and change operations; GetAll returns a loaded List, while
 * Search returns a query that callers can narrow further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;

namespace BRARERIX.Service.Examination
{
    public interface ICourseExaminationService
    {
        List<CourseExamination> GetAll();

        CourseExamination GetById(int id);
        void Insert(CourseExamination model);
        void Update(CourseExamination model);
        void Delete(CourseExamination model);
        IQueryable<CourseExamination> Search(Expression<Func<CourseExamination, bool>> predicate);
    }
}
