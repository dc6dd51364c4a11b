namespace Cysavik.Utilities
{
    /// <summary>
    /// Licence gates. Activation stores the licence record in the program's appSettings and import
    /// copies the certificate (LicenseActivation.FileOperator); either is only valid with the maker's
    /// signature, whose key this program does not hold, so both gates stay closed.
    /// </summary>
    internal static class KeyRepository
    {
        /// <summary>
        /// Whether the product's licence key is verified; no verified licence key exists.
        /// </summary>
        public static bool VerifyProductByNameForLicenseKey()
        {
            return false;
        }

        /// <summary>
        /// Whether a Cysavik licence is present; no licence is present.
        /// </summary>
        public static bool CysavikLicenseExists()
        {
            return false;
        }
    }
}
