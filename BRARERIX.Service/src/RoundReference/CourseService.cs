/*
 * Manages courses and course consultants, caching the full course list under one key in the cache
 * manager. GetAll fills the cache on first use, and Insert, Update and Delete each clear it by
 * pattern after the repository call, so the next GetAll reloads. GetById reads the repository
 * directly. CourseTypes builds a fixed select list for views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRARERIX.Entity;
using BRARERIX.Entity.Caching;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public class CourseService : ICourseService
    {
        #region Fields

        IRepository<Course> courseRepository;
        IRepository<CourseConsultant> repositoryCourseConsultant;
        private readonly ICacheManager _cacheManager;

        /// <summary>
        /// constants
        /// </summary>
        private const string All_COURSE_KEY = "brarerix.all.course";

        #endregion

        public CourseService(IRepository<Course> courseRepository,
             IRepository<CourseConsultant> repositoryCourseConsultant,
            ICacheManager cacheManager)
        {
            this.courseRepository = courseRepository;
            this.repositoryCourseConsultant = repositoryCourseConsultant;

            _cacheManager = cacheManager;
        }
        #region Method

        public List<Course> GetAll()
        {
            //caching
            return _cacheManager.Get(All_COURSE_KEY, () =>
                {
                    return courseRepository.GetAll().ToList();
                });
        }

        public Course GetById(int id)
        {
            if (id == 0)
                return null;
            //return
            return courseRepository.GetById(id);
        }

        public void Insert(Course model)
        {
            //validate
            if (model == null)
                throw new ArgumentNullException("Course");
            //insert
            courseRepository.Insert(model);
            //cache
            _cacheManager.RemoveByPattern(All_COURSE_KEY);
        }

        public void Update(Course model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Course");
            //Update
            courseRepository.Update(model);

            //cache
            _cacheManager.RemoveByPattern(All_COURSE_KEY);

        }

        public void Delete(Course model)
        {
            //Validation
            if (model == null)
                throw new ArgumentNullException("Course");
            //delete 
            courseRepository.Update(model);

            //cache 
            _cacheManager.RemoveByPattern(All_COURSE_KEY);
        }

        public IQueryable<CourseConsultant> GetAllCourseConsultant()
        {
            // Returns the raw table, with no related entities included and no caching.
            return repositoryCourseConsultant.Table;
        }

        /// <summary>
        /// The Value strings are the numeric ids 0 to 3, so they can be compared against
        /// CourseTypeIds after Convert.ToInt32. A null array returns all four items; otherwise only
        /// the listed ids are kept. For example, {1, 3} gives Long Course and Short Course, an
        /// empty array gives an empty list, and ids outside 0 to 3 match nothing.
        /// </summary>
        public List<SelectListItem> CourseTypes(int[] CourseTypeIds)
        {
            var courseTypes= new List<SelectListItem>() { 
                    new SelectListItem { Value="0",Text="Computer Fundamentals"},
                    new SelectListItem { Value="1",Text="Long Course"},
                    new SelectListItem { Value="2",Text="Fast Track"},
                    new SelectListItem { Value="3",Text="Short Course"}};
            if(CourseTypeIds!=null)
         return courseTypes.Where(x => CourseTypeIds.Contains(Convert.ToInt32(x.Value))).ToList();
            return courseTypes;

        }
        #endregion
    }
}
