using System;

namespace Cysavik.Services
{
    /// <summary>
    /// The communication link to the device; it reports its traffic and events through OnEventChannel.
    /// </summary>
    internal class Channel
    {
        /// <summary>
        /// Raised for each event of the link.
        /// </summary>
        public event EventHandler<LogEventArgs> OnEventChannel;
    }
}
