
/*
 * An entity keyed by an int Id, with no properties of its own.
 */
namespace BRARERIX.Entity.Transaction.Feedback
{
    public class FeedbackStatus : BaseEntity<int>
    {

    }
}
