/*
 * A keyword that trainees are linked to through TraineeKeySkill rows.
 */
using System.Collections.Generic;

namespace BRARERIX.Entity.Transaction.Career
{
    public class SkillKeyword : BaseEntity<int>
    {
        public string KeyWord { get; set; }

        public ICollection<TraineeKeySkill> TraineeKeySkills { get; set; }
    }
}
