using Cysavik.Models;
using Cysavik.Services;

namespace Cysavik
{
    /// <summary>
    /// Short access to the program settings.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// The communication settings of the loaded program options.
        /// </summary>
        public static AppSettingsComm Settings => ApplicationOptions.instance().Settings.CommSettings;
    }

    /// <summary>
    /// The communication periods offered; each value is the period in milliseconds.
    /// </summary>
    internal enum CommunicationPeriod
    {
        P1000ms = 1000,
        P500ms = 500,
        P250ms = 250,
        P125ms = 125,
        P50ms = 50
    }
}
