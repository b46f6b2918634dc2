/*
 * Declares lookup, search and change operations for three related types, ExaminationSubject,
 * CourseExaminationSubject and RoundCourseExaminationSubject, and each one's GetAll and Search
 * return queries.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;

namespace BRARERIX.Service.Examination
{
    public interface IExaminationSubjectService
    {
        void Delete(ExaminationSubject model);
        IQueryable<ExaminationSubject> GetAll();

        ExaminationSubject GetById(int id);
        void Insert(ExaminationSubject model);
        IQueryable<ExaminationSubject> Search(Expression<Func<ExaminationSubject, bool>> predicate);
        void Update(ExaminationSubject model);


        void DeleteCourseExamination(CourseExaminationSubject model);
        IQueryable<CourseExaminationSubject> GetAllCourseExamination();

        CourseExaminationSubject GetByIdCourseExamination(int id);
        void InsertCourseExamination(CourseExaminationSubject model);
        IQueryable<CourseExaminationSubject> SearchCourseExamination(Expression<Func<CourseExaminationSubject, bool>> predicate);
        void UpdateCourseExamination(CourseExaminationSubject model);


        void DeleteRoundCourseExamination(RoundCourseExaminationSubject model);
        IQueryable<RoundCourseExaminationSubject> GetAllRoundCourseExamination();

        RoundCourseExaminationSubject GetByIdRoundCourseExamination(int id);
        /// <summary>
        /// InsertCourseExamination and SearchCourseExamination are overloaded on
        /// CourseExaminationSubject and RoundCourseExaminationSubject, and the compiler picks one
        /// by argument type; a lambda that is valid for both entity types makes a Search call
        /// ambiguous unless its parameter type is written out.
        /// </summary>
        void InsertCourseExamination(RoundCourseExaminationSubject model);
        IQueryable<RoundCourseExaminationSubject> SearchCourseExamination(Expression<Func<RoundCourseExaminationSubject, bool>> predicate);
        void UpdateRoundCourseExamination(RoundCourseExaminationSubject model);
    }
}
