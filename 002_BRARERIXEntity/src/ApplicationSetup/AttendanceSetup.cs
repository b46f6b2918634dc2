
namespace BRARERIX.Entity.ApplicationSetup
{
    public class AttendanceSetup : BaseEntity<int>
    {

    }
}
