using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Security
{
    /// <summary>
    /// Same mapping as PermissionRecordRole, but the role id here is a Guid, not a string.
    /// </summary>
    public class PermissionRecord_CustomerRole : BaseEntity<int>
    {
        public int PermissionRecordId { get; set; }

        public PermissionRecord PermissionRecord { get; set; }

        /// <summary>
        /// Gets or sets the customer role identifier
        /// </summary>
        public Guid RoleId { get; set; }
    }
}
