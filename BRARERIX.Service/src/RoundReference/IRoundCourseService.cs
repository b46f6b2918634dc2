/*
 * Declares storage for round courses, the modules attached to them and computer fundamentals
 * course details. Round courses return a list from GetAll but a queryable from Search. The module
 * and course-detail groups return a queryable from GetAll and offer no Search. Each group's name
 * appears in its member names, so the parameterless GetAll members can coexist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface IRoundCourseService
    {
        List<RoundCourse> GetAll();

        RoundCourse GetById(int id);
        void Insert(RoundCourse model);
        void Update(RoundCourse model);
        void Delete(RoundCourse model);
        IQueryable<RoundCourse> Search(Expression<Func<RoundCourse, bool>> predicate);

        IQueryable<RoundCourseModule> GetAllRoundCourseMoudle();
        RoundCourseModule GetByIdRoundCourseMoudle(int id);
        void InsertRoundCourseMoudle(RoundCourseModule model);
        void UpdateRoundCourseMoudle(RoundCourseModule model);
        void DeleteRoundCourseMoudle(RoundCourseModule model);

        IQueryable<ComputerFundamentalsCourseDetail> ComputerFundamentalsCourseDetailGetAll();
        ComputerFundamentalsCourseDetail ComputerFundamentalsCourseDetailGetById(int id);
        void ComputerFundamentalsCourseDetailInsert(ComputerFundamentalsCourseDetail model);
        void ComputerFundamentalsCourseDetailUpdate(ComputerFundamentalsCourseDetail model);
        void ComputerFundamentalsCourseDetailDelete(ComputerFundamentalsCourseDetail model);
    }
}
