using log4net;

namespace Cysavik.Services
{
    /// <summary>
    /// Severity of a log entry.
    /// </summary>
    internal enum ErrorLevel
    {
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Writes program log entries through log4net.
    /// </summary>
    internal static class LogHelper
    {
        static readonly ILog log = LogManager.GetLogger(typeof(LogHelper));

        public static void WriteLog(ErrorLevel level, string message)
        {
            switch (level)
            {
                case ErrorLevel.Error: log.Error(message); break;
                case ErrorLevel.Warning: log.Warn(message); break;
                default: log.Info(message); break;
            }
        }
    }
}
