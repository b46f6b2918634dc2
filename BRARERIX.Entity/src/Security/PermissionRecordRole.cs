using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Security
{
    /// <summary>
    /// Represents a permission record to customer role mapping record
    /// </summary>
    public class PermissionRecordRole : BaseEntity<int>
    {
        /// <summary>
        /// Gets or sets the permission record identifier
        /// </summary>
        public int PermissionRecordId { get; set; }

        /// <summary>
        /// Gets or sets the permission record
        /// </summary>
        public virtual PermissionRecord PermissionRecord { get; set; }

        /// <summary>
        /// Gets or sets the customer role identifier
        /// </summary>
        public string RoleId { get; set; }
    }
}
