using System;

namespace Cysavik.Services
{
    /// <summary>
    /// Data of an event reported by the communication channel.
    /// </summary>
    internal class LogEventArgs : EventArgs
    {
    }
}
