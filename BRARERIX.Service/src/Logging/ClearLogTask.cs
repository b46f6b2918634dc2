namespace BRARERIX.Service.Logging
{
    /// <summary>
    /// Represents a task for clearing the log
    /// </summary>
    public class ClearLogTask
    {
        /// <summary>
        /// Represents a task for clearing the log. Its Execute simply hands off to
        /// ILogger.ClearLog.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Ctr
        /// </summary> 
        public ClearLogTask(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Executes a task
        /// </summary>
        public virtual void Execute()
        {
            _logger.ClearLog();
        }
    }
}
