/*
 * Root of an enlistment application: organisation, addresses, business and technical contacts,
 * trade licence data, and the collections of sites, provided courses, faculty and apply details
 * that hang off it. Child rows such as ProvidedCourse and TspEnlistmentFaculty point back here
 * through TspEnlistmentApplicationId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Enlistment
{
    public class TspEnlistmentApplication : BaseEntity<int>
    {
        public string Name { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so if never set it reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ApplicationDate { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        /// <summary>
        /// The Contact address, city, telephone and fax form a second set kept apart from Address,
        /// City, Telephone and Fax; nothing copies one set into the other.
        /// </summary>
        public string ContactAddress { get; set; }

        public string ContactCity { get; set; }

        public string Telephone { get; set; }

        public string Fax { get; set; }

        public string ContactCityTelephone { get; set; }

        public string ContactCityFax { get; set; }

        public string BusinessContactName { get; set; }

        public string BusinessContactDesignation { get; set; }

        public string BusinessContactMobile { get; set; }

        public string BusinessContactEmail { get; set; }

        public string TechnicalContact { get; set; }

        public string TechnicalContactMobile { get; set; }

        public string TechnicalContactEmail { get; set; }

        public string TinNo { get; set; }

        /// <summary>
        /// Also non-nullable, so an unknown licence date cannot be stored as null.
        /// </summary>
        public DateTime IssueDateOfTreadLicence { get; set; }

        /// <summary>
        /// Picture ids are plain ints that read 0 when unset.
        /// </summary>
        public int TradeLicencePictureId { get; set; }

        public int TradeLicenceRenewalPictureId { get; set; }

        /// <summary>
        /// A stored count, separate from the TspEnlistmentSites collection; nothing here keeps the
        /// two in step.
        /// </summary>
        public int NumberOfTrainingSites { get; set; }

        public string Email { get; set; }

        public bool ExistingTsp { get; set; }

        public virtual ICollection<TspEnlistmentSite> TspEnlistmentSites { get; set; }

        public virtual ICollection<ProvidedCourse> ProvidedCourses { get; set; }

        public virtual ICollection<TspEnlistmentFaculty> TspEnlistmentFaculties { get; set; }

        /// <summary>
        /// Deleted flag with a nullable DeleteDate, as on the other enlistment entities.
        /// </summary>
        public bool Deleted { get; set; }

        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Each apply detail ties this application to a TspEnlistmentSetup.
        /// </summary>
        public virtual ICollection<TspEnlistmentApplyDetail> TspEnlistmentApplyDetails { get; set; }
    }

}
