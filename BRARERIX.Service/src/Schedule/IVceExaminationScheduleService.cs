/*
 * Contract for VceExaminationSchedule records: create, read, update, delete and expression-based
 * search, plus helpers that build dropdown items for a batch and pull marks rows for one schedule.
 */
namespace BRARERIX.Service.Schedule
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
	using BRARERIX.Entity.Examination;
	using System.Linq.Expressions;
    using System.Web.Mvc;
    
	public interface IVceExaminationScheduleService
	{
        IQueryable<VceExaminationSchedule> GetAll();
        VceExaminationSchedule GetById(int id);
        void Insert(VceExaminationSchedule model);
        void Update(VceExaminationSchedule model);
        void Delete(VceExaminationSchedule model);
        IQueryable<VceExaminationSchedule> Search(Expression<Func<VceExaminationSchedule, bool>> predicate);
        /// <summary>
        /// Returns MVC SelectListItem entries, so the result can be bound directly to a dropdown
        /// for the given batch.
        /// </summary>
        List<SelectListItem> VceScheduleExaminationSelect(int batchId);
        List<SelectListItem> VceScheduleExaminationSelectNoExamExist(int batchId);
        /// <summary>
        /// This and GetVceMarksWithSchedule both key on one schedule id and return marks rows, not
        /// schedules.
        /// </summary>
        List<VceExaminationMarks> GetFaildOrAbsentTrainee(int scheduleId);
        List<VceExaminationMarks> GetVceMarksWithSchedule(int scheduleId);
    }
}
