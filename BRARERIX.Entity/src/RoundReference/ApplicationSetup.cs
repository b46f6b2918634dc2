/*
 * Holds application-wide settings as five plain strings on an int-keyed entity; FeedbackRoles is a
 * single string, so any list of roles must be packed into it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace BRARERIX.Entity.RoundReference
{
    public class ApplicationSetup : BaseEntity<int>
    {
        public string ApplicationName { get; set; }
        public string ProjectAuthority { get; set; }
        public string AuthorityAddress { get; set; }
        public string ProjectConsultant { get; set; }
        public string FeedbackRoles { get; set; }
    }
}
