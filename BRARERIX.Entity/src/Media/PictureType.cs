/*
 * Kinds of picture; the only member is Entity, with value 1.
 */
namespace BRARERIX.Entity.Media
{
    public enum PictureType
    {
        Entity = 1
    }
}
