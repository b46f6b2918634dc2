/*
 * Gives controllers data access for day-by-day course schedules and for non-course schedule
 * entries, and each part wraps its own repository. Course schedule reads leave out rows flagged
 * Deleted and eager-load RoundCourse and Module. The batch-scoped queries reach a batch only
 * through the round course that holds it. Writes go straight to the repository after a null check.
 * IQueryable results are not run until callers enumerate them, so callers can add more filters and
 * have them translated to SQL.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.RoundReference;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.Transaction;
using System.Data.SqlClient;

namespace BRARERIX.Service.Schedule
{
    public class CourseScheduleService : ICourseScheduleService
    {
        private IRepository<CourseSchedule> courseScheduleRepository;
        private IRepository<Batch> batchRepository;
        private IRepository<ClassSchedule> classScheduleRepository;
        private IRepository<RoundCourse> roundCourseRepository;
        private IRepository<Module> moduleRepository;
        /// <summary>
        /// Backs the NonCourseSchedule* methods below; none of the course schedule methods use it.
        /// </summary>
        private IRepository<NonCourseSchedule> nonClassScheduleRepository;

        public CourseScheduleService(IRepository<CourseSchedule> courseScheduleRepository, IRepository<Batch> batchRepository, IRepository<ClassSchedule> classScheduleRepository, IRepository<RoundCourse> roundCourseRepository, IRepository<Module> moduleRepository, IRepository<NonCourseSchedule> nonClassScheduleRepository)
        {
            this.courseScheduleRepository = courseScheduleRepository;
            this.batchRepository = batchRepository;
            this.classScheduleRepository = classScheduleRepository;
            this.roundCourseRepository = roundCourseRepository;
            this.moduleRepository = moduleRepository;
            this.nonClassScheduleRepository = nonClassScheduleRepository;
        }

        public IQueryable<CourseSchedule> GetAll()
        {
            return courseScheduleRepository.GetAll().Include(x => x.RoundCourse).Include(x => x.Module).Where(x => x.Deleted == false);
        }

        /// <summary>
        /// Uses the same Deleted filter as GetAll, but starts from the repository's Table and also
        /// eager-loads ClassSchedules, so each schedule's class rows come back in the same query.
        /// </summary>
        public IQueryable<CourseSchedule> GetAllPreload() {

            return courseScheduleRepository.Table.Include(x => x.RoundCourse).Include(x => x.Module).Include(x => x.ClassSchedules).Where(x => x.Deleted == false);
        }
        
        public CourseSchedule GetById(int id)
        {
            // An id of 0 returns null without calling the repository, so a caller can pass an
            // unset id and simply check the result for null.
            if (id == 0)
            {
                return null;
            }
            
            return courseScheduleRepository.GetById(id);
        }
        
        public void Insert(CourseSchedule model)
        {
            // A null model throws before anything reaches the repository; Update and Delete below
            // keep the same rule.
            if (model == null)
            {
                throw new ArgumentNullException("CourseSchedule");
            }
            
            courseScheduleRepository.Insert(model);
        }
        
        public void Update(CourseSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("CourseSchedule");
            }
            
            courseScheduleRepository.Update(model);
        }
        
        public void Delete(CourseSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("CourseSchedule");
            }
            
            courseScheduleRepository.Delete(model);
        }
        
        public IQueryable<CourseSchedule> Search(Expression<Func<CourseSchedule, bool>> predicate)
        {
            return courseScheduleRepository.Search(predicate);
        }

        /// <summary>
        /// The day-by-day schedule of the batch's round course, with the same Deleted filter and
        /// loads as GetAll.
        /// </summary>
        public IQueryable<CourseSchedule> CourseScheduleByBatchId(int id)
        {
            // Matching goes through RoundCourse.Batches, so every batch on the same round course
            // gets the same schedule. If batches 5 and 6 share one round course, ids 5 and 6
            // return identical rows.
            return courseScheduleRepository.Table.Include(x => x.RoundCourse).Include(x => x.Module).Where(x => x.Deleted == false && x.RoundCourse.Batches.Any(b => b.Id == id));
        }

        /// <summary>
        /// The modules of the batch's round course, linked through RoundCourseModule.
        /// </summary>
        public IQueryable<Module> ModuleByBatchId(int id)
        {
            // Each module row is tested once with Any, so a module appears only once even when
            // several of its RoundCourseModule links reach the batch. Modules flagged Deleted are
            // left out, but the links themselves are not tested for Deleted.
            return moduleRepository.Table.Where(x => x.Deleted == false && x.RoundCourseModules.Any(rcm => rcm.RoundCourse.Batches.Any(b => b.Id == id)));
        }

        /// <summary>
        /// Unlike GetAll, this applies no Deleted filter and no eager loads.
        /// </summary>
        public IQueryable<NonCourseSchedule> NonCourseScheduleGetAll()
        {
            return nonClassScheduleRepository.GetAll();
        }

        public NonCourseSchedule NonCourseScheduleGetById(long id)
        {
            // Uses the same zero-id shortcut as GetById, on a long key.
            if (id == 0)
            {
                return null;
            }

            return nonClassScheduleRepository.GetById(id);
        }

        public void NonCourseScheduleInsert(NonCourseSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("NonClassSchedule");
            }

            nonClassScheduleRepository.Insert(model);
        }

        public void NonCourseScheduleUpdate(NonCourseSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("NonClassSchedule");
            }

            nonClassScheduleRepository.Update(model);
        }

        public void NonCourseScheduleDelete(NonCourseSchedule model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("NonClassSchedule");
            }

            nonClassScheduleRepository.Delete(model);
        }

        public IQueryable<NonCourseSchedule> NonCourseScheduleSearch(Expression<Func<NonCourseSchedule, bool>> predicate)
        {
            return nonClassScheduleRepository.Search(predicate);
        }
    }
}
