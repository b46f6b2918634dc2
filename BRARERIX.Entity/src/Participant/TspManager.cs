using System;

namespace BRARERIX.Entity.Participant
{

    /// <summary>
    /// Class to represent a manager of Tsp
    /// </summary>
    public class TspManager : BaseEntity<int>
    {


        /// <summary>
        /// Gets or sets the manager identifier.
        /// </summary>
        /// <value>
        /// The manager identifier.
        /// </value>
        public int ManagerId { get; set; }

        /// <summary>
        /// Gets or sets the trainee.
        /// </summary>
        /// <value>
        /// The trainee.
        /// </value>
        public virtual Trainee Trainee { get; set; }


        /// <summary>
        /// Gets or sets the training service provider identifier.
        /// </summary>
        /// <value>
        /// The training service provider identifier.
        /// </value>
        public int TrainingServiceProviderId { get; set; }

        /// <summary>
        /// Gets or sets the training service provider.
        /// </summary>
        /// <value>
        /// The training service provider.
        /// </value>
        public virtual TrainingServiceProvider TrainingServiceProvider { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TspManager"/> is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted { get; set; }
        /// <summary>
        /// Paired with Deleted and, like it, not kept in step by this class. Set both together.
        /// </summary>
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// Free text held per provider link, separate from Trainee.DesignationId. The same manager
        /// can carry a different designation at each provider.
        /// </summary>
        public string Designation { get; set; }
        /// <summary>
        /// Ordering key for listing a provider's managers. Nothing here prevents two managers
        /// sharing a value, so ties come out in no fixed order.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
