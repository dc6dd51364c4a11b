using System.IO;
using log4net;
using log4net.Config;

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

        /// <summary>
        /// Configures log4net from the log4net section of the program's config file (App.config, built
        /// as Cysavik.exe.config beside the program); Program.Main calls it once at start.
        /// </summary>
        public static void Configure()
        {
            XmlConfigurator.Configure(new FileInfo(typeof(LogHelper).Assembly.Location + ".config"));
        }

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
