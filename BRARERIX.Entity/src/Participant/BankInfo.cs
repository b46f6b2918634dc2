
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Participant
{
    public class BankInfo : BaseEntity<int>
    {

    }
}
