
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Media
{
    public class Picture : BaseEntity<int>
    {

    }
}
