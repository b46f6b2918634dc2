/*
 * Reads and writes examination marks rows through one repository. GetAll eager-loads the linked
 * schedule, and Search also loads the trainee batch and trainee, so callers can read those off
 * each result. GetWithheldTrainees runs at once and returns a list; the other query methods return
 * IQueryable that runs when enumerated.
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
    public class VceExaminationMarksService : IVceExaminationMarksService
    {
        private IRepository<VceExaminationMarks> vceExaminationMarksRepository;

        public VceExaminationMarksService(IRepository<VceExaminationMarks> vceExaminationMarksRepository) {

            this.vceExaminationMarksRepository = vceExaminationMarksRepository;
        }

        public IQueryable<VceExaminationMarks> GetAll() {

            return vceExaminationMarksRepository.GetAll().Include(x => x.VceExaminationSchedule);
        }

        public VceExaminationMarks GetById(int id) {

            // An id of 0 returns null without a repository call.
            if (id == 0) {

                return null;
            }



            return vceExaminationMarksRepository.GetById(id);
        }

        public void Insert(VceExaminationMarks model) {

            // A null model throws before the repository is touched, as in Update and Delete.
            if (model == null) {

                throw new ArgumentNullException("VceExamination Marks");
            }            

            vceExaminationMarksRepository.Insert(model);
        }

        public void Update(VceExaminationMarks model)
        {
            if (model == null) {

                throw new ArgumentNullException("VceExamination Marks");
            }
            vceExaminationMarksRepository.Update(model);
        }

        public void Delete(VceExaminationMarks model)
        {
            if (model == null) {

                throw new ArgumentNullException("VceExamination Marks");
            }

            vceExaminationMarksRepository.Delete(model);
        }

        public IQueryable<VceExaminationMarks> Search(Expression<Func<VceExaminationMarks, bool>> predicate)
        {
            // Search eager-loads more than GetAll, which loads only the schedule. Here
            // TraineeBatch and its Trainee come back with each mark.
            return vceExaminationMarksRepository.Search(predicate).Include(x => x.VceExaminationSchedule).Include(x => x.TraineeBatch).Include(x=>x.TraineeBatch.Trainee);
        }

        public List<VceExaminationMarks> GetWithheldTrainees(int[] batchId)
        {
            // Keeps marks for any of the given batches whose ResultStatus is not 0 and whose
            // RetakeResultStatus is still unset, and drops trainees with a withdrawal not flagged
            // Deleted. batchId.Contains becomes an IN test, so an empty array gives an empty list.
            // Unlike GetFaildOrAbsentTrainee, the mark rows themselves are not tested for Deleted.
            return vceExaminationMarksRepository.Table.Where(x => batchId.Contains(x.VceExaminationSchedule.BatchId)  && x.ResultStatus != 0 && !x.RetakeResultStatus.HasValue &&
                x.TraineeBatch.TraineeWithdrawls.Where(tw => tw.Deleted == false).Count() == 0).ToList<VceExaminationMarks>();
        }
    }
}
