/*
 * Holds a training service provider's name, short name, three address lines, city and phone, plus
 * separate business and technical contact names, designations and emails, for exchange through the
 * WCF service.
 */
using System.Runtime.Serialization;

namespace BioAttendanceService.DataContractClass
{
    [DataContract]
    public class TrainingServiceProviderDataContact
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string Address3 { get; set; }

        [DataMember]
        public string BusinessContact { get; set; }

        [DataMember]
        public string BusinessEmail { get; set; }

        [DataMember]
        public string TechnicalContact { get; set; }

        [DataMember]
        public string TechnicalEmail { get; set; }

        /// <summary>
        /// The technical contact has its own TechnicalPhoneNo, but the business contact has no
        /// phone field besides this one.
        /// </summary>
        [DataMember]
        public string PhoneNo { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string BusinessDesignation { get; set; }

        [DataMember]
        public string TechnicalDesignation { get; set; }

        [DataMember]
        public string TechnicalPhoneNo { get; set; }
    }
}
