/*
 * Declares marks entry lookup, change and search operations, plus two id-based lookups that return
 * MVC SelectListItem lists, which ties this contract to System.Web.Mvc.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;

namespace BRARERIX.Service.Examination
{
    public interface IExaminationMarksEntryService
    {
        List<ExaminationMarksEntry> GetAll();

        ExaminationMarksEntry GetById(int id);
        void Insert(ExaminationMarksEntry model);
        void Update(ExaminationMarksEntry model);
        void Delete(ExaminationMarksEntry model);
        /// <summary>
        /// Search returns a List, so the results are already loaded and any further filtering runs
        /// in memory.
        /// </summary>
        List<ExaminationMarksEntry> Search(Expression<Func<ExaminationMarksEntry, bool>> predicate, bool include = false);

        IList<SelectListItem> GetCoursesExamination(int id);
        IList<SelectListItem> GetVceCoursesExamination(int id);
    }
}
