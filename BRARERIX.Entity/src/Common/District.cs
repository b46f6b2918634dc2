
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Common
{
    public class District : BaseEntity<int>
    {

    }
}
