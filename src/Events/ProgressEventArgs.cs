using System;

namespace Events
{
    /// <summary>
    /// Event data of a driver's Error event.
    /// </summary>
    internal class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// What went wrong, e.g. the kind of a serial line error.
        /// </summary>
        public string Message { get; }

        public ProgressEventArgs(string message)
        {
            Message = message;
        }
    }
}
