
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Logging
{
    public class ActivityLogType : BaseEntity<int>
    {

    }
}
