/*
 * Manages examination schedules for batches and reads the marks recorded against them, using the
 * marks repository alongside the schedule one. Plain CRUD and Search go to the schedule repository
 * after a null or zero-id check. The two Select methods build dropdown items for one batch: they
 * filter in SQL, then sort and format in memory. The marks queries load trainee data eagerly and
 * return lists sorted by trainee number.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using BRARERIX.Entity;
using BRARERIX.Entity.Examination;
using BRARERIX.Entity.Participant;
using BRARERIX.Entity.Transaction;
using BRARERIX.Entity.Schedule;
using BRARERIX.Entity.RoundReference;
using System.Web.Mvc;

namespace BRARERIX.Service.Schedule
{
    public class VceExaminationScheduleService : IVceExaminationScheduleService
    {
        private readonly IRepository<VceExaminationSchedule> vceExaminationScheduleRepository;
        private readonly IRepository<VceExaminationMarks> vceExaminationMarksRepository;
        private readonly IRepository<Batch> batchRepository;
        private readonly IRepository<TraineeBatch> traineeBatchRepository;
        private readonly IRepository<Trainee> traineeRepository;
        private readonly IRepository<TraineeWithdrawl> traineeWithdrawlRepository;

        public VceExaminationScheduleService(IRepository<VceExaminationSchedule> vceExaminationScheduleRepository,
                                    IRepository<VceExaminationMarks> vceExaminationMarksRepository,
                                    IRepository<Batch> batchRepository,
                                    IRepository<TraineeBatch> traineeBatchRepository,
                                    IRepository<Trainee> traineeRepository,
                                    IRepository<TraineeWithdrawl> traineeWithdrawlRepository)
        {
            this.vceExaminationScheduleRepository = vceExaminationScheduleRepository;
            this.vceExaminationMarksRepository = vceExaminationMarksRepository;
            this.batchRepository = batchRepository;
            this.traineeBatchRepository = traineeBatchRepository;
            this.traineeRepository = traineeRepository;
            this.traineeWithdrawlRepository = traineeWithdrawlRepository;

        }
        public IQueryable<VceExaminationSchedule> GetAll() {
            return vceExaminationScheduleRepository.GetAll();
        }

        public VceExaminationSchedule GetById(int id)
        {
            // An id of 0 returns null without calling the repository.
            if (id == 0) {
                return null;
            }

            return vceExaminationScheduleRepository.GetById(id);
        }

        public void Insert(VceExaminationSchedule model)
        {
            // A null model throws before the repository is touched; Update and Delete below keep
            // the same rule.
            if (model == null) {
                throw new ArgumentNullException("VceExamination Schedule");
            }
            
            vceExaminationScheduleRepository.Insert(model);
        }

        public void Update(VceExaminationSchedule model)
        {
            if (model == null) {
                throw new ArgumentNullException("VceExamination Schedule");
            }

            vceExaminationScheduleRepository.Update(model);
        }

        public void Delete(VceExaminationSchedule model)
        {
            if (model == null) {
                throw new ArgumentNullException("VceExamination Schedule");
            }

            vceExaminationScheduleRepository.Delete(model);
        }

        public IQueryable<VceExaminationSchedule> Search(Expression<Func<VceExaminationSchedule, bool>> predicate)
        {
            return vceExaminationScheduleRepository.Search(predicate);
        }

        public List<SelectListItem> VceScheduleExaminationSelect(int batchId)
        {
            // Only the BatchId filter runs in SQL. After ToList, the rows are sorted by ActualDate
            // and formatted in .NET, so string.Format never has to be translated. A schedule with
            // code E1 and title Maths gives its Id as text for Value and "#Exam Code: E1 #Exam
            // Title: Maths" for Text.
            return vceExaminationScheduleRepository.Table.Where(vceExaminationSchedule => vceExaminationSchedule.BatchId == batchId)
            .ToList()
            .OrderBy(vceSch => vceSch.ActualDate)
            .Select(vceSch => new SelectListItem()
            {
                Value = vceSch.Id.ToString(),
                Text = string.Format("#Exam Code: {0} #Exam Title: {1}", vceSch.ExaminationCode, vceSch.ExamTitle),
            }).ToList<SelectListItem>();
        }

        public List<SelectListItem> VceScheduleExaminationSelectNoExamExist(int batchId)
        {
            // Keeps only schedules with no marks rows at all, and the count includes marks flagged
            // Deleted, so an exam drops out of this list once any mark is saved. Ordering here is
            // by ExaminationCode rather than ActualDate, and the formatting matches
            // VceScheduleExaminationSelect.
            return vceExaminationScheduleRepository.Table.Where(vceExaminationSchedule => vceExaminationSchedule.BatchId == batchId && vceExaminationSchedule.VceExaminationMarkses.Count == 0).Distinct().ToList()
           .OrderBy(vceSch => vceSch.ExaminationCode)
            .Select(vceSch => new SelectListItem()
            {
                Value = vceSch.Id.ToString(),
                Text = string.Format("#Exam Code: {0} #Exam Title: {1}", vceSch.ExaminationCode, vceSch.ExamTitle),
            }).ToList<SelectListItem>();
        }

        /// <summary>
        /// The schedule's twin of VceExaminationMarksService.GetWithheldTrainees: marks whose
        /// ResultStatus is not 0 (failed or absent) and whose RetakeResultStatus has no value yet,
        /// leaving out trainees with a withdrawal not flagged Deleted.
        /// </summary>
        public List<VceExaminationMarks> GetFaildOrAbsentTrainee(int scheduleId)
        {
            // The includes bring TraineeBatch and Trainee back with each mark. Ordering by
            // TraineeNo runs in SQL before ToList, so the returned list is already in
            // trainee-number order.
            return vceExaminationMarksRepository.Table
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Where(x => x.VceScheduleId == scheduleId && !x.Deleted && x.ResultStatus != 0 && !x.RetakeResultStatus.HasValue
                    && x.TraineeBatch.TraineeWithdrawls.Where(tw => tw.Deleted == false).Count() == 0)
                .OrderBy(x => x.TraineeBatch.Trainee.TraineeNo)
                .ToList();
        }

        public List<VceExaminationMarks> GetVceMarksWithSchedule(int scheduleId)
        {
            // Returns every mark for the schedule not flagged Deleted, whatever its ResultStatus,
            // with the schedule itself loaded too and sorted by TraineeNo.
            return vceExaminationMarksRepository.Table
                .Include(x => x.VceExaminationSchedule)
                .Include(x => x.TraineeBatch)
                .Include(x => x.TraineeBatch.Trainee)
                .Where(x => x.VceScheduleId == scheduleId && !x.Deleted)
                .OrderBy(x => x.TraineeBatch.Trainee.TraineeNo)
                .ToList();
        }
    }
}
