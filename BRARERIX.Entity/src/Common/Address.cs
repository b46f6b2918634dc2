/*
 * Address row keyed by an int through BaseEntity<int>, holding country, district, street, postal
 * code and phone details. Country and District each pair a nullable id with a virtual navigation.
 * Four collections let one address be referenced as a present or permanent address by
 * PersonalDetail and CandidateInformation rows. Clone builds a new Address from the country,
 * street, postal, phone, fax and creation values.
 */
using System;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.OnlineApplication;
using System.Collections.Generic;
using BRARERIX.Entity.Participant;

namespace BRARERIX.Entity.Common
{
    /// <summary>
    /// Represent an address
    /// </summary>
    public class Address : BaseEntity<int>, ICloneable
    {
        public int? CountryId { get; set; }
        public string City { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string ZipPostalCode { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public virtual Country Country { get; set; }
        public int? DistrictId { get; set; }
        public virtual District District { get; set; }
        public virtual ICollection<PersonalDetail> PersonalDetailPresentAddresses { get; set; }
        public virtual ICollection<PersonalDetail> PersonalDetailParmanentAddresses { get; set; }
        public virtual ICollection<CandidateInformation> CandidateInformationPresentAddresses { get; set; }
        public virtual ICollection<CandidateInformation> CandidateInformationParmanentAddresses { get; set; }


        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy shares the same Country object rather than duplicating it, and the four
            // collections are not carried over.
            return new Address
            {
                Country = Country,
                CountryId = CountryId,
                City = City,
                Address1 = Address1,
                Address2 = Address2,
                ZipPostalCode = ZipPostalCode,
                PhoneNumber = PhoneNumber,
                FaxNumber = FaxNumber,
                CreatedOnUtc = CreatedOnUtc,
            };
        }
    }
}
