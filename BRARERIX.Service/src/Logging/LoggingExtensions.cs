using System;
using BRARERIX.Entity.Logging;

namespace BRARERIX.Service.Logging
{
    /// <summary>
    /// Logging extensions
    /// </summary>
    public static class LoggingExtensions
    {
        /// <summary>
        /// Log debug message
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void Debug(this ILogger logger, string message, Exception exception = null)
        {
            logger.FilteredLog(LogLevel.Debug, message, exception);
        }

        /// <summary>
        /// Log information message
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void Information(this ILogger logger, string message, Exception exception = null)
        {
            logger.FilteredLog(LogLevel.Information, message, exception);
        }

        /// <summary>
        /// Log warning message
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void Warning(this ILogger logger, string message, Exception exception = null)
        {
            logger.FilteredLog(LogLevel.Warning, message, exception);
        }

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void Error(this ILogger logger, string message, Exception exception = null)
        {
            logger.FilteredLog(LogLevel.Error, message, exception);
        }

        /// <summary>
        /// Log fatal message
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="message">Message</param>
        /// <param name="exception">Exception</param>
        public static void Fatal(this ILogger logger, string message, Exception exception = null)
        {
            logger.FilteredLog(LogLevel.Fatal, message, exception);
        }

        /// <summary>
        /// All the level helpers go through here. The logger's IsEnabled decides whether an entry
        /// is stored at all.
        /// </summary>
        private static void FilteredLog(this ILogger logger, LogLevel level, string message, Exception exception = null)
        {
            //don't log thread abortion exception
            if (exception is System.Threading.ThreadAbortException)
                return;

            if (logger.IsEnabled(level))
            {
                // The full message holds exception.ToString(), which includes the stack trace. It
                // is empty when there is no exception.
                string fullMessage = exception == null ? string.Empty : exception.ToString();
                logger.InsertLog(level, message, fullMessage);
            }
        }
    }
}
