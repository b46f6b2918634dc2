/*
 * Settings object for address forms: each field has an Enabled flag and most have a matching
 * Required flag, while Country and StateProvince have only Enabled.
 */
using BRARERIX.Entity.Configuration;

namespace BRARERIX.Entity.Common
{
    public class AddressSettings : ISettings
    {
        /// <summary>
        /// Enabled and Required are separate booleans, so a Required flag can be true while its
        /// field is disabled; nothing in this class ties the two together.
        /// </summary>
        public bool CompanyEnabled { get; set; }

        public bool CompanyRequired { get; set; }

       
        public bool StreetAddressEnabled { get; set; }

        public bool StreetAddressRequired { get; set; }

        public bool StreetAddress2Enabled { get; set; }

        public bool StreetAddress2Required { get; set; }

        public bool ZipPostalCodeEnabled { get; set; }

        public bool ZipPostalCodeRequired { get; set; }

        public bool CityEnabled { get; set; }

        public bool CityRequired { get; set; }

        /// <summary>
        /// Gets a value indicating whether "Country" is enabled.
        /// </summary>
        public bool CountryEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether "State Province/District" is enabled.
        /// </summary>
        public bool StateProvinceEnabled { get; set; }

        public bool PhoneEnabled { get; set; }

        public bool PhoneRequired { get; set; }

        public bool FaxEnabled { get; set; }

        public bool FaxRequired { get; set; }
    }
}
