
namespace BRARERIX.Entity.MailLog
{
    public class CareerHubMailLog : BaseEntity<int>
    {

    }
}
