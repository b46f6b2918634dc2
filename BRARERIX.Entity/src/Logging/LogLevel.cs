namespace BRARERIX.Entity.Logging
{
    /// <summary>
    /// Level of a log entry, stored as Log.LogLevelId.
    /// </summary>
    public enum LogLevel
    {
        Debug = 10,
        Information = 20,
        Warning = 30,
        Error = 40,
        Fatal = 50
    }
}
