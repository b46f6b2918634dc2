/*
 * Implements the logger interface with methods that do nothing: every level reports disabled,
 * deletions and clearing are no-ops, and lookups return null or empty collections, so code can log
 * with no store behind it.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Logging;
using BRARERIX.Data;
using PagedList;

namespace BRARERIX.Service.Logging
{
    /// <summary>
    /// Represents a null logger (registered by default to avoid cyclic dependencies)
    /// </summary>
    public class NullLogger : ILogger
    {
        /// <summary>
        /// Determines whether a log level is enabled
        /// </summary>
        /// <param name="level">Log level</param>
        /// <returns>Result</returns>
        public virtual bool IsEnabled(LogLevel level)
        {
            // False for every level means the logging extensions' FilteredLog never reaches
            // InsertLog through this logger.
            return false;
        }

        public virtual void DeleteLog(Log log)
        {
        }

        public virtual void DeleteLogs(IList<Log> logs)
        {
        }

        public virtual void ClearLog()
        {
        }

        public virtual IPagedList<Log> GetAllLogs(DateTime? fromUtc = null, DateTime? toUtc = null,
            string message = "", LogLevel? logLevel = null,
            int pageIndex = 0, int pageSize = int.MaxValue)
        {
            // An empty PagedList still gives callers paging properties to read; pageIndex is
            // zero-based while PagedList pages start at one, so index 0 becomes page 1.
            return new PagedList<Log>(new List<Log>(), pageIndex + 1, pageSize);
        }

        public virtual Log GetLogById(int logId)
        {
            return null;
        }

        public virtual IList<Log> GetLogByIds(int[] logIds)
        {
            return new List<Log>();
        }

        public virtual Log InsertLog(LogLevel logLevel, string shortMessage, string fullMessage = "")
        {
            // Null instead of a Log, so callers cannot count on getting the inserted item back.
            return null;
        }
    }
}
