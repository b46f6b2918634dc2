
/*
 * An entity tied to one District by DistrictId, with a Deleted flag.
 */
namespace BRARERIX.Entity.Common
{
    public class TrainingZone : BaseEntity<int>
    {
        public int DistrictId { get; set; }
        public virtual District District { get; set; }
        public bool Deleted { get; set; }
    }
}
