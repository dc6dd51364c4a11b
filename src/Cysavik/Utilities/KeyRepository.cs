namespace Cysavik.Utilities
{
    /// <summary>
    /// Licence gates. The program holds no licence store and no means to verify a licence key, so
    /// both gates stay closed until a real licence check exists.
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
