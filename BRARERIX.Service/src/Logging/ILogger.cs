/*
 * Declares the application log: a per-level check, inserting entries, and fetching or deleting
 * stored Log records one at a time, by id list, or all at once.
 */
using System;
using System.Collections.Generic;
using BRARERIX.Entity.Logging;
using PagedList;

namespace BRARERIX.Service.Logging
{
    /// <summary>
    /// The application log.
    /// </summary>
    public interface ILogger
    {
        bool IsEnabled(LogLevel level);
        void DeleteLog(Log log);
        void DeleteLogs(IList<Log> logs);
        void ClearLog();
        /// <summary>
        /// With the default arguments, paging starts at index 0 with a page size of int.MaxValue.
        /// </summary>
        IPagedList<Log> GetAllLogs(DateTime? fromUtc = null, DateTime? toUtc = null,
            string message = "", LogLevel? logLevel = null,
            int pageIndex = 0, int pageSize = int.MaxValue);
        Log GetLogById(int logId);
        IList<Log> GetLogByIds(int[] logIds);
        Log InsertLog(LogLevel logLevel, string shortMessage, string fullMessage = "");
    }
}
