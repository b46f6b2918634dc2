
/*
 * A named attendance rule with the flag IsTimeRequired, keyed by an int Id.
 */
namespace BRARERIX.Entity.ApplicationSetup
{
    public class AttendanceCalculationMethod : BaseEntity<int>
    {
        public string Name { get; set; }
        public bool IsTimeRequired { get; set; }
    }
}
