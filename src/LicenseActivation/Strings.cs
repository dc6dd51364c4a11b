/*
 * Fixed texts for the activation window. Because they are const, each value is built into the code
 * that uses it when that code is compiled.
 */
namespace LicenseActivation
{
    /// <summary>
    /// Texts of the activation window.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// The first prompt, which names the two serial numbers to enter.
        /// </summary>
        public const string WelcomeActivate = "Enter your user SN and licence SN, then press Activate.";
        public const string StatusActivate = "Activating...";
        public const string StatusActivateSuccess = "Activation succeeded.";
        public const string StatusActivateFailed = "Activation failed.";
        public const string DeviceNumberCopied = "Equipment SN copied to the clipboard.";
        public const string Information = "Information";
    }
}
