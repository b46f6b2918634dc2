/*
 * Declares course schedule storage and a non-course schedule group. CourseScheduleByBatchId and
 * ModuleByBatchId return queryables keyed by a batch id, and GetAllPreload is a separate GetAll
 * form. The NonCourseSchedule members put the group name first and take a long id in GetById,
 * while course schedules use an int id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;

namespace BRARERIX.Service.Schedule
{
    public interface ICourseScheduleService
    {
        IQueryable<CourseSchedule> GetAll();
        CourseSchedule GetById(int id);
        void Insert(CourseSchedule model);
        void Update(CourseSchedule model);
        void Delete(CourseSchedule model);
        IQueryable<CourseSchedule> Search(Expression<Func<CourseSchedule, bool>> predicate);
        IQueryable<CourseSchedule> CourseScheduleByBatchId(int id);
        IQueryable<Module> ModuleByBatchId(int id);
        IQueryable<CourseSchedule> GetAllPreload();

        #region NonCourseSchedule
        IQueryable<NonCourseSchedule> NonCourseScheduleGetAll();
        NonCourseSchedule NonCourseScheduleGetById(long id);
        void NonCourseScheduleInsert(NonCourseSchedule model);
        void NonCourseScheduleUpdate(NonCourseSchedule model);
        void NonCourseScheduleDelete(NonCourseSchedule model);
        IQueryable<NonCourseSchedule> NonCourseScheduleSearch(Expression<Func<NonCourseSchedule, bool>> predicate);
        #endregion
    }
}
