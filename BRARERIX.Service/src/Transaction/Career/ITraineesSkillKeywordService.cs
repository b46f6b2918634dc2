/*
 * Combines two contracts in one interface: management of the SkillKeyword catalogue and of
 * TraineeKeySkill links, each with single and list-based writes.
 */
namespace BRARERIX.Service.Transaction.Career
{
using System.Collections.Generic;
using System.Linq;
using BRARERIX.Entity.Transaction.Career;
using System.Linq.Expressions;
    
	public interface ITraineesSkillKeywordService
    {
        IQueryable<SkillKeyword> GetAll();
        SkillKeyword GetById(int id);
        void Insert(SkillKeyword model);
        void Insert(List<SkillKeyword> model);
        void Update(SkillKeyword model);
        void Delete(SkillKeyword model);
        
        /// <summary>
        /// GetAll cannot be overloaded by return type alone, so the TraineeKeySkill members carry
        /// that name as a suffix instead.
        /// </summary>
        IQueryable<TraineeKeySkill> GetAllTraineeKeySkill();
        TraineeKeySkill GetByIdTraineeKeySkill(int id);
        void InsertTraineeKeySkill(TraineeKeySkill model);
        void InsertTraineeKeySkill(List<TraineeKeySkill> model);
        void UpdateTraineeKeySkill(TraineeKeySkill model);
        void DeleteTraineeKeySkill(TraineeKeySkill model);
        /// <summary>
        /// Only TraineeKeySkill offers a list delete; SkillKeyword rows are deleted one at a time.
        /// </summary>
        void DeleteTraineeKeySkill(List<TraineeKeySkill> model);

    }
}
