using System;

namespace BRARERIX.Entity.Configuration
{

    /// <summary>
    /// The audit log model
    /// </summary>
    public class AuditLog : BaseEntity<long>
    {

        /// <summary>
        /// Gets or sets the date created date.
        /// </summary>
        /// <value>
        /// The date created date.
        /// </value>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the type of the entity changed.
        /// </summary>
        /// <value>
        /// The type of the entity changed.
        /// </value>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the user who made the change.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        public Guid? UserId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the entity changed.
        /// </summary>
        /// <value>
        /// The identifier of the entity changed.
        /// </value>

        public string ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        /// <value>
        /// The type of the action.
        /// </value>
        public int ActionType { get; set; }

        /// <summary>
        /// Gets or sets the old data.
        /// </summary>
        /// <value>
        /// The old data.
        /// </value>
        public string OldData { get; set; }

        /// <summary>
        /// Gets or sets the new data.
        /// </summary>
        /// <value>
        /// The new data.
        /// </value>
        public string NewData { get; set; }

        /// <summary>
        /// Gets or sets the changed properties.
        /// </summary>
        /// <value>
        /// The changed properties.
        /// </value>
        public string ChangedProperties { get; set; }

    }
}
