/*
 * Declares course storage plus consultant listing and CourseTypes. CourseTypes turns an array of
 * course type ids into SelectListItem entries for MVC select lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Service.RoundReference
{
    public interface ICourseService
    {
        List<Course> GetAll();

        Course GetById(int id);
        void Insert(Course model);
        void Update(Course model);
        void Delete(Course model);

        IQueryable<CourseConsultant> GetAllCourseConsultant();

        List<SelectListItem> CourseTypes(Int32[] CourseTypeIds);
    }
}
