/*
 * Declares batch examination operations: record lookup and change, trainee lists drawn for each
 * examination category, attendance lookups bounded by an hour range, a query for examinations to
 * be published, and mail notifications built from examination details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Transaction.Invoice;

namespace BRARERIX.Service.Examination
{
    public interface IBatchExaminationService
    {
        List<BatchExamination> GetAll();

        BatchExamination GetById(int id);
        void Insert(BatchExamination model);
        void Update(BatchExamination model);
        void Delete(BatchExamination model);
        /// <summary>
        /// When a caller goes through this interface and omits include, it is false; a default
        /// declared on the implementing class applies only to calls made through that class type.
        /// </summary>
        IQueryable<BatchExamination> Search(Expression<Func<BatchExamination, bool>> predicate, bool include = false);
        List<BatchExamination> GetBatchExaminations(int id, string idType);
        BatchExamination GetBatchExaminationMarksDetails(int batchId, int couresExaminationId, int examType);
        List<ExaminationMarksEntry> GetTraineeExamination(int traineeId);
        /// <summary>
        /// Takes several batch ids at once along with a decimal hour range, the same shape as
        /// GetCfExaminationByClassSchedule below.
        /// </summary>
        ExaminationAttendance GetExaminationByClassSchedule(int[] batchId, decimal fromHours, decimal toHours);
        ExaminationAttendance GetCfExaminationByClassSchedule(int[] batchId, decimal fromHours, decimal toHours);
        IQueryable<BatchExamination> ExaminationToBePublished();
        /// <summary>
        /// Both mail methods take recipients as string arrays and pass dates and months as strings;
        /// ExaminationPublishMail also takes the marks text, an optional exam type, a course type
        /// and a user name.
        /// </summary>
        void ExaminationPublishMailNotification(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate, string Organization, string examType);
        void ExaminationPublishMail(string sender, string[] to, string[] cc, string publishDate, int examYear, string examMonth, string batchNo, string ExamDate, string examinationMarks, string Organization, int? examType, int courseType, string UserName);

        List<ExaminationMarksEntry> GetTraineeExaminationStatus(int RoundId, int CourseType, int batchId);

        List<ExaminationMarksEntry> GetTraineesForOriginalExamination(int batchId, int courseExaminationId);
        List<ExaminationMarksEntry> GetTraineesForRetakeExamination(int batchId, int courseExaminationId);
        List<ExaminationMarksEntry> GetTraineesForAbsentExamination(int batchId, int courseExaminationId);
        List<ExaminationMarksEntry> GetTraineesForFailedExamination(int batchId, int courseExaminationId);
        List<ExaminationMarksEntry> GetTraineesForSpecialExamination(int batchId, int courseExaminationId);

        /// <summary>
        /// allCourse is false when omitted through this interface.
        /// </summary>
        ExaminationAttendance GetExaminationByCourseExaminationId(int batchId, int courseExaminationId, int traineeId, bool allCourse=false);
        ExaminationAttendance GetExaminationByTraineeId(int traineeId);
        List<TraineeExaminationWithMarks> GetTraineesExaminationStatusByCourse(int courseExaminationId, int batchId);
        /// <summary>
        /// traineeId is 0 when omitted through this interface; the value an implementation gives to
        /// 0 decides what that call returns.
        /// </summary>
        List<TraineeExaminationWithMarks> GetTraineesExaminationStatusByTrainee(int batchId, int traineeId = 0);
    }
}
