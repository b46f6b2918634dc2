/*
 * Holds settings for one payment gateway as strings: user name, password with its salt, a URL and
 * URL format, and a gateway class name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using BRARERIX.Entity.OnlineApplication;

namespace BRARERIX.Entity.PaymentGateway
{
    public class PaymentCredential : BaseEntity<int>    
    {
        public string User { get; set; }

        public string Password { get; set; }

        public string PasswordSalt { get; set; }

        public string Url { get; set; }

        public string UrlFormat { get; set; }

        public string GatewayClass { get; set; }        
    }
}
