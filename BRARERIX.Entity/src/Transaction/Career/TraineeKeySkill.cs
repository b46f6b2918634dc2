/*
 * A join row linking one Trainee to one SkillKeyword; the SkillKyewordId key pairs with the
 * SkillKyeword navigation under the same spelling.
 */
using BRARERIX.Entity.Participant;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.Transaction.Career
{
    public class TraineeKeySkill : BaseEntity<int>
    {
        public int TraineeId { get; set; }
        public virtual Trainee Trainee { get; set; }
        public int SkillKyewordId { get; set; }
        public virtual SkillKeyword SkillKyeword { get; set; }
    }
}
