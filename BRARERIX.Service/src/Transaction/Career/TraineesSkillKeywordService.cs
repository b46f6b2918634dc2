/*
 * Keeps skill keywords and trainee-to-skill links, each kind stored in its own repository. All
 * methods share the same guards: an id of 0 returns null without querying, and a null model throws
 * ArgumentNullException. The batch keyword insert is the one method with its own logic. It trims
 * each keyword and skips any whose text is already stored, giving that item the stored row's Id
 * instead. The trainee-skill methods pass their lists to the repository unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity;
using BRARERIX.Entity.Transaction.Career;

namespace BRARERIX.Service.Transaction.Career
{
    public class TraineesSkillKeywordService : ITraineesSkillKeywordService
    {
        /// <summary>
        /// Stores the keyword rows, and is also queried to find duplicates during the batch insert.
        /// </summary>
        private IRepository<SkillKeyword> skillKeywordRepository;
        /// <summary>
        /// Stores the rows that link trainees to skills; only the methods in the TraineeKeySkill
        /// region use it.
        /// </summary>
        private IRepository<TraineeKeySkill> traineeKeySkillRepository;

        public TraineesSkillKeywordService(IRepository<SkillKeyword> skillKeywordRepository,
                                    IRepository<TraineeKeySkill> traineeKeySkillRepository)
        {
            this.skillKeywordRepository = skillKeywordRepository;
            this.traineeKeySkillRepository = traineeKeySkillRepository;
        }

        public IQueryable<SkillKeyword> GetAll()
        {
            return skillKeywordRepository.GetAll();
        }
        public SkillKeyword GetById(int id)
        {
            // An id of 0 is treated as "no record", so null is returned and the repository is
            // never called.
            if (id == 0)
                return null;

            return skillKeywordRepository.GetById(id);
        }
        public void Insert(SkillKeyword model)
        {
            if (model == null)
                throw new ArgumentNullException("SkillKeyword");

            skillKeywordRepository.Insert(model);
        }
        public void Insert(List<SkillKeyword> model)
        {
            if (model == null)
                throw new ArgumentNullException("SkillKeyword");

            foreach (var item in model)
            {
                // This changes the caller's object, and a null KeyWord throws
                // NullReferenceException here. Trimming before the lookup makes " Java " match a
                // stored "Java".
                item.KeyWord = item.KeyWord.Trim();
                // Each item runs its own query against the store, so a list of n keywords issues n
                // lookups.
                var existing = skillKeywordRepository.GetAll().Where(x => x.KeyWord == item.KeyWord).FirstOrDefault();
                if (existing == null)
                {
                    skillKeywordRepository.Insert(item);
                }
                else 
                {
                    // The duplicate is not inserted. Instead the item takes the stored row's Id:
                    // an item "SQL" with Id 0 gets Id 12 when the stored "SQL" row has Id 12.
                    item.Id = existing.Id;
                }
            }
        }

        public void Update(SkillKeyword model)
        {
            if (model == null)
                throw new ArgumentNullException("SkillKeyword");

            skillKeywordRepository.Update(model);
        }

        public void Delete(SkillKeyword model)
        {
            if (model == null)
                throw new ArgumentNullException("SkillKeyword");

            skillKeywordRepository.Delete(model);
        }

        #region TraineeKeySkill
        public IQueryable<TraineeKeySkill> GetAllTraineeKeySkill()
        {
            return traineeKeySkillRepository.GetAll();
        }
        public TraineeKeySkill GetByIdTraineeKeySkill(int id)
        {
            if (id == 0)
                return null;

            return traineeKeySkillRepository.GetById(id);
        }
        public void InsertTraineeKeySkill(TraineeKeySkill model)
        {

            if (model == null)
                throw new ArgumentNullException("TraineeKeySkill");

            traineeKeySkillRepository.Insert(model);
        }

        public void InsertTraineeKeySkill(List<TraineeKeySkill> model)
        {

            if (model == null)
                throw new ArgumentNullException("TraineeKeySkill");

            // Unlike the keyword batch insert, the list is not trimmed or checked for duplicates
            // before it is handed to the repository.
            traineeKeySkillRepository.Insert(model);
        }
        public void UpdateTraineeKeySkill(TraineeKeySkill model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeKeySkill");

            traineeKeySkillRepository.Update(model);
        }
        public void DeleteTraineeKeySkill(TraineeKeySkill model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeKeySkill");

            traineeKeySkillRepository.Delete(model);
        }

        public void DeleteTraineeKeySkill(List<TraineeKeySkill> model)
        {
            if (model == null)
                throw new ArgumentNullException("TraineeKeySkill");

            // The whole list goes to the repository's list overload in a single call.
            traineeKeySkillRepository.Delete(model);
        }
        #endregion

    }
}
