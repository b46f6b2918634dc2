using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Security
{
    /// <summary>
    /// Represents a permission record
    /// </summary>
    public class PermissionRecord : BaseEntity<int>
    {
        /// <summary>
        /// Gets or sets the permission name
        /// </summary>
        public string Name { get; set; }

        
        /// <summary>
        /// Gets or sets the permission system name
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// Gets or sets the permission category
        /// </summary>
        public string Category { get; set; }
        

        /// <summary>
        /// Gets or sets the permission record to customer role mappings
        /// </summary>
        public virtual ICollection<PermissionRecordRole> PermissionRecordRoles { get; set; }

        /// <summary>
        /// Gets or sets the ACL records
        /// </summary>
        public virtual ICollection<AclRecord> AclRecords { get; set; }



        /// <summary>
        /// Gets or sets the permission record to customer role mappings
        /// </summary>
        [NotMapped]
        public IDictionary<string, bool> RoleIds { get; set; }
    }
}
