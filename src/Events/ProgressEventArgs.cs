using System;

namespace Events
{
    /// <summary>
    /// Event data of a driver's Error event.
    /// </summary>
    internal class ProgressEventArgs : EventArgs
    {
    }
}
