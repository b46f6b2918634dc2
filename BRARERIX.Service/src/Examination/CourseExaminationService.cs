/*
 * Thin service over the CourseExamination repository: each method forwards to one repository call
 * and adds only argument guards. GetAll turns the query into a list, while Search returns the
 * repository's IQueryable so callers can keep composing it. Delete writes the model back through
 * the repository's Update rather than removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;

namespace BRARERIX.Service.Examination
{
    public class CourseExaminationService : ICourseExaminationService
    {
        private IRepository<CourseExamination> courseExaminationRepository;

        public CourseExaminationService(IRepository<CourseExamination> courseExaminationRepository)
        {
            this.courseExaminationRepository = courseExaminationRepository;
        }

        public List<CourseExamination> GetAll()
        {
            return courseExaminationRepository.GetAll().ToList();
        }

        public CourseExamination GetById(int id)
        {
            // An id of 0 returns null at once, without a repository lookup.
            if (id == 0) return null;
            return courseExaminationRepository.GetById(id);
        }

        public void Insert(CourseExamination model)
        {
            if (model == null) throw new ArgumentNullException("CourseExamination");
            courseExaminationRepository.Insert(model);
        }

        public void Update(CourseExamination model)
        {
            if (model == null) throw new ArgumentNullException("CourseExamination");
            courseExaminationRepository.Update(model);
        }

        public void Delete(CourseExamination model)
        {
            if (model == null) throw new ArgumentNullException("CourseExamination");
            // The record is persisted through Update, not removed; lists such as
            // ExaminationMarksEntryService.GetCoursesExamination leave out exams whose Deleted
            // flag is set.
            courseExaminationRepository.Update(model);
        }

        public IQueryable<CourseExamination> Search(System.Linq.Expressions.Expression<Func<CourseExamination, bool>> predicate)
        {
            return courseExaminationRepository.Search(predicate);
        }
    }
}
