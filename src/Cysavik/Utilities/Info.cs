using System;
using System.Diagnostics;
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

        /// <summary>
        /// The product name of the program's assembly, read from its version resource (reading its
        /// attributes would load WPF, which Mono lacks).
        /// </summary>
        public static string ProductName => FileVersionInfo.GetVersionInfo(typeof(Info).Assembly.Location).ProductName;

        /// <summary>
        /// The version of the program's assembly.
        /// </summary>
        public static string Version => typeof(Info).Assembly.GetName().Version.ToString();
    }
}
