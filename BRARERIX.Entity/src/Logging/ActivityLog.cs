/*
 * Holds one activity log entry: a type id with its type reference, a free-text comment, a creation
 * time named as UTC and an IP address string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Logging
{
    public class ActivityLog : BaseEntity<int>
    {
        public int ActivityLogTypeId { get; set; }

        public string Comment { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public virtual ActivityLogType ActivityLogType { get; set; }

        public virtual string IpAddress { get; set; }
    }
}
