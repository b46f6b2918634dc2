
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Security
{
    public class AclRecord : BaseEntity<int>
    {

    }
}
