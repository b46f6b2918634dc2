/*
 * Holds a system name, a user id, a password and the request URL for one external system.
 */
using Autofac;
using System.ComponentModel.DataAnnotations;
namespace BRARERIX.Entity.Transaction
{
    public class ExternalApi : BaseEntity<int>
    {
        public string SystemName { get; set; }
        public string UserId { get; set; } 
        public string Password { get; set; } 
        public string RequestUrl { get; set; }

    }
}
