
/*
 * An organization with a company name and an email address.
 */
namespace BRARERIX.Entity.Participant
{
    public class Organization : BaseEntity<int>
    {
        public string CompanyName { get; set; }
        public string Email { get; set; }
    }
}
