using System;
using Cysavik.Models;

namespace Cysavik.Services
{
    /// <summary>
    /// What a channel event is about.
    /// </summary>
    internal enum LogEventType
    {
        Received,
        Sent,
        Error,
        Info
    }

    /// <summary>
    /// Data of an event reported by the communication channel.
    /// </summary>
    internal class LogEventArgs : EventArgs
    {
        public LogEventType Type { get; }

        /// <summary>
        /// The bytes received or sent; null for errors and notices.
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// The text of an error or notice; null for data.
        /// </summary>
        public string Message { get; }

        public DateTime Time { get; } = DateTime.Now;

        public LogEventArgs(LogEventType type, byte[] data, string message)
        {
            Type = type;
            Data = data;
            Message = message;
        }

        /// <summary>
        /// The output line for this event under the view settings: data as hex pairs or as text in
        /// the comm code page, messages as they are, the time in front when asked. Null when the
        /// settings hide the event (sent data, errors).
        /// </summary>
        public string ToLine(AppSettingsGeneral settings)
        {
            if (Type == LogEventType.Sent && !settings.ViewPrintOutputData || Type == LogEventType.Error && !settings.ViewPrintError)
                return null;
            string text = Data == null ? Message
                : settings.ViewPrintHex ? Cysavik.Tools.HexText.Format(Data)
                : settings.CommEncoding.GetString(Data);
            string line = Type + ": " + text;
            return settings.ViewPrintTimestamp ? Time.ToString("HH:mm:ss.fff ") + line : line;
        }
    }
}
