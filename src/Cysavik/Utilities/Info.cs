using System;
using System.IO;

namespace Cysavik.Utilities
{
    /// <summary>
    /// Facts about the installed program.
    /// </summary>
    internal static class Info
    {
        /// <summary>
        /// The directory the program runs from.
        /// </summary>
        public static DirectoryInfo DirectoryInfo => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
    }
}
