using System;
using log4net;

namespace Cysavik.Kernel
{
    /// <summary>
    /// 程序日志，写入 log4net
    /// </summary>
    public static class BSLog
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(BSLog));

        public static ILog Logger
        {
            get { return m_log; }
        }

        public static void Write(string message)
        {
            m_log.Info(message);
        }

        /// <summary>
        /// With withException the exception and its stack trace are logged; without it only the
        /// message.
        /// </summary>
        public static void WriteLineError(string method, Exception exception, bool withException)
        {
            if (withException)
                m_log.Error(method + ": " + exception.Message, exception);
            else
                m_log.Error(method + ": " + exception.Message);
        }

        public static void LogError(this ILog logger, string message)
        {
            logger.Error(message);
        }
    }
}
