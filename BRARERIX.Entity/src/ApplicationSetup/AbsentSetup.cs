
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.ApplicationSetup
{
    public class AbsentSetup : BaseEntity<int>
    {

    }
}
