using System.Collections.Generic;

namespace Cysavik
{
    /// <summary>
    /// Names offered when a variable is named.
    /// </summary>
    internal static class Import
    {
        /// <summary>
        /// The protocol unit names of the open case project; empty when none is open.
        /// </summary>
        public static IList<string> GetNameFields()
        {
            return Thread.currentMainViewModel?.AppData?.Case?.GetProtocolUnitNames() ?? new List<string>();
        }
    }
}
