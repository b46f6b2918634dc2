/*
 * An application log entry whose level is stored as the int LogLevelId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRARERIX.Entity.Logging
{
    /// <summary>
    /// An entry of the application log.
    /// </summary>
    public class Log : BaseEntity<int>
    {
        public int LogLevelId { get; set; }
        public string ShortMessage { get; set; }
        public string FullMessage { get; set; }
        public string IpAddress { get; set; }
        public string PageUrl { get; set; }
        public string ReferrerUrl { get; set; }
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// This property is not mapped, so queries must filter on LogLevelId. The cast accepts any
        /// int, even one that no LogLevel member names.
        /// </summary>
        [NotMapped]
        public LogLevel LogLevel
        {
            get { return (LogLevel)LogLevelId; }
            set { LogLevelId = (int)value; }
        }
    }
}
