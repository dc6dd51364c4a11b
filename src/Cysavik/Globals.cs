using System.Globalization;
using Cysavik.Kernel;

namespace Cysavik
{
    /// <summary>
    /// Program-wide default values used when settings are reset.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Default code page of the communication text: GB2312, the code page the cases encode with.
        /// </summary>
        public static readonly int DEFAULT_CODE_PAGE = TSCommonStatement.BSCODEPAGE_GB2312;

        /// <summary>
        /// Default culture of the view: the user interface culture of the machine.
        /// </summary>
        public static readonly CultureInfo DEFAULT_CULTURE = CultureInfo.InstalledUICulture;
    }
}
