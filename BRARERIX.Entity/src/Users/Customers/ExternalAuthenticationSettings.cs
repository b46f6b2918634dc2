using BRARERIX.Entity.Configuration;
using System.Collections.Generic;

namespace BRARERIX.Entity.Users.Customers {
    /// <summary>
    /// Represents external authentication settings
    /// </summary>
    public class ExternalAuthenticationSettings : ISettings {
        /// <summary>
        /// The list is created here so callers can add or check names without a null test; a
        /// settings loader may still replace it.
        /// </summary>
        public ExternalAuthenticationSettings() {
            ActiveAuthenticationMethodSystemNames = new List<string>();
        }

        /// <summary>
        /// A value indicating whether auto register functionality is enabled (If a customer doesn't exist in database after successfull authentication, a new account is automatically created for him)
        /// </summary>
        public bool AutoRegisterEnabled { get; set; }

        /// <summary>
        /// Gets or sets system names of active authentication methods
        /// </summary>
        public List<string> ActiveAuthenticationMethodSystemNames { get; set; }
    }
}
