/*
 * Thin service over three repositories that gives the same guarded operations for examination
 * subjects, course examination subjects and round course examination subjects. Each method
 * forwards to one repository call. The GetAll-style and Search methods return the repository's
 * IQueryable without running it, so filtering and execution happen in the caller. Delete methods
 * persist the model through Update instead of removing it, and an id of 0 returns null without a
 * lookup.
 */
using System;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Service.Examination
{
    public class ExaminationSubjectService : IExaminationSubjectService
    {
        private readonly IRepository<ExaminationSubject> examinationSubjectRepository;
        private readonly IRepository<CourseExaminationSubject> courseExaminationSubjectRepository;
        private readonly IRepository<RoundCourseExaminationSubject> roundCourseExaminationSubjectRepository;

        public ExaminationSubjectService(IRepository<ExaminationSubject> examinationSubjectRepository,
            IRepository<CourseExaminationSubject> courseExaminationSubjectRepository,
            IRepository<RoundCourseExaminationSubject> roundCourseExaminationSubjectRepository)
        {
            this.examinationSubjectRepository = examinationSubjectRepository;
            this.courseExaminationSubjectRepository = courseExaminationSubjectRepository;
            this.roundCourseExaminationSubjectRepository = roundCourseExaminationSubjectRepository;
        }

        public void Delete(ExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationSubject");
            examinationSubjectRepository.Update(model);
        }

        public IQueryable<ExaminationSubject> GetAll()
        {
            // Deferred: nothing is read until the caller enumerates the result.
            return examinationSubjectRepository.GetAll();
        }

        public ExaminationSubject GetById(int id)
        {
            if (id == 0) return null;
            return examinationSubjectRepository.GetById(id);
        }

        public void Insert(ExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationSubject");
            examinationSubjectRepository.Insert(model);
        }

        public IQueryable<ExaminationSubject> Search(System.Linq.Expressions.Expression<Func<ExaminationSubject, bool>> predicate)
        {
            // The predicate is passed unchanged to the repository, which builds the query from it.
            return examinationSubjectRepository.Search(predicate);
        }

        public void Update(ExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("ExaminationSubject");
            examinationSubjectRepository.Update(model);
        }

        #region "CourseExamination"
        /// <summary>
        /// The methods from here to the region's end repeat the ExaminationSubject operations for
        /// CourseExaminationSubject, each name carrying CourseExamination.
        /// </summary>
        public void DeleteCourseExamination(CourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("CourseExaminationSubject");
            courseExaminationSubjectRepository.Update(model);
        }

        public IQueryable<CourseExaminationSubject> GetAllCourseExamination()
        {
            return courseExaminationSubjectRepository.GetAll();
        }

        public CourseExaminationSubject GetByIdCourseExamination(int id)
        {
            if (id == 0) return null;
            return courseExaminationSubjectRepository.GetById(id);
        }

        public void InsertCourseExamination(CourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("CourseExaminationSubject");
            courseExaminationSubjectRepository.Insert(model);
        }

        public IQueryable<CourseExaminationSubject> SearchCourseExamination(System.Linq.Expressions.Expression<Func<CourseExaminationSubject, bool>> predicate)
        {
            return courseExaminationSubjectRepository.Search(predicate);
        }

        public void UpdateCourseExamination(CourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("CourseExaminationSubject");
            courseExaminationSubjectRepository.Update(model);
        }
        #endregion

        #region "RoundCourseExamination"
        /// <summary>
        /// The methods from here repeat the same operations for RoundCourseExaminationSubject;
        /// Delete, GetAll, GetById and Update carry RoundCourseExamination in their names.
        /// </summary>
        public void DeleteRoundCourseExamination(RoundCourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("RoundCourseExaminationSubject");
            roundCourseExaminationSubjectRepository.Update(model);
        }

        public IQueryable<RoundCourseExaminationSubject> GetAllRoundCourseExamination()
        {
            return roundCourseExaminationSubjectRepository.GetAll();
        }

        public RoundCourseExaminationSubject GetByIdRoundCourseExamination(int id)
        {
            if (id == 0) return null;
            return roundCourseExaminationSubjectRepository.GetById(id);
        }

        /// <summary>
        /// Shares its name with the CourseExaminationSubject insert, and the compiler picks this
        /// overload when the argument is a RoundCourseExaminationSubject; a bare null argument
        /// matches both and does not compile.
        /// </summary>
        public void InsertCourseExamination(RoundCourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("RoundCourseExaminationSubject");
            roundCourseExaminationSubjectRepository.Insert(model);
        }

        /// <summary>
        /// Overloads SearchCourseExamination by the entity type in the predicate; a lambda whose
        /// body compiles against both entity types cannot pick an overload unless its parameter
        /// type is written out.
        /// </summary>
        public IQueryable<RoundCourseExaminationSubject> SearchCourseExamination(System.Linq.Expressions.Expression<Func<RoundCourseExaminationSubject, bool>> predicate)
        {
            return roundCourseExaminationSubjectRepository.Search(predicate);
        }

        public void UpdateRoundCourseExamination(RoundCourseExaminationSubject model)
        {
            if (model == null) throw new ArgumentNullException("RoundCourseExaminationSubject");
            roundCourseExaminationSubjectRepository.Update(model);
        }
        #endregion
    }
}
