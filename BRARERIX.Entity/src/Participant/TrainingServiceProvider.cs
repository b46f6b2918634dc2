using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARERIX.Entity.ApplicationSetup;
using BRARERIX.Entity.RoundReference;

namespace BRARERIX.Entity.Participant
{
    /// <summary>
    ///     Class to represent a training service provider model
    /// </summary>
    public class TrainingServiceProvider : BaseEntity<int>
    {
        /// <summary>
        ///     Get or set the short name of the training service provide
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        ///     Get or set the name of the training service provider
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Get or set the address one
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        ///     Get or set the address two
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        ///     Get or set the address three
        /// </summary>
        public string Address3 { get; set; }

        /// <summary>
        ///     Get or set the business contact
        /// </summary>
        public string BusinessContact { get; set; }

        /// <summary>
        ///     Get or set the business contact email
        /// </summary>
        public string BusinessEmail { get; set; }

        /// <summary>
        ///     Get or set the technical contact
        /// </summary>
        public string TechnicalContact { get; set; }

        /// <summary>
        ///     Get or set the business contact email
        /// </summary>
        public string TechnicalEmail { get; set; }

        /// <summary>
        ///     Get or set the phone no
        /// </summary>
        public string PhoneNo { get; set; }

        /// <summary>
        ///     Get or set the city where the training is conducted
        /// </summary>
        public string City { get; set; }

        /// <summary>
        ///     Get or set the businesss designation
        /// </summary>
        public string BusinessDesignation { get; set; }
        /// <summary>
        ///     Get or set the technical designation
        /// </summary>
        public string TechnicalDesignation { get; set; }

        /// <summary>
        ///     Get or set the technical phone no
        /// </summary>
        public string TechnicalPhoneNo { get; set; }

        /// <summary>
        ///     Get or set the batches
        /// </summary>
        public virtual ICollection<Batch> Batches { get; set; }

        /// <summary>
        ///     Gets or sets the user training service providers.
        /// </summary>
        /// <value>
        ///     The user training service providers.
        /// </value>
        public virtual ICollection<UserTrainingServiceProvider> UserTrainingServiceProviders { get; set; }

        /// <summary>
        ///     Gets or sets the TSP bio readers.
        /// </summary>
        /// <value>
        ///     The TSP bio readers.
        /// </value>
        public virtual ICollection<TspBioReader> TspBioReaders { get; set; }

        /// <summary>
        ///     Gets or sets the faculty in TSPS.
        /// </summary>
        /// <value>
        ///     The faculty in TSPS.
        /// </value>
        public virtual ICollection<FacultyInTsp> FacultyInTsps { get; set; }

        /// <summary>
        /// Marks the provider deleted without removing its row. Batches, user mappings, bio
        /// readers, faculty mappings and managers that reference it are left in place. Any list of
        /// active providers has to filter on this flag, because the row still loads with its
        /// collections.
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// Nullable companion to Deleted, holding when the provider was marked deleted. Nothing in
        /// this class keeps the two in step, so whoever sets or clears Deleted must set or clear
        /// this date too. A row can otherwise end up deleted with no date, or live with a date.
        /// </summary>
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// list of TSP managers
        /// </summary>
        public virtual ICollection<TspManager> TspManagers { get; set; }
    }
}
