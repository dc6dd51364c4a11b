using System.CodeDom.Compiler;
using System.Linq;

namespace Scripting
{
    /// <summary>
    /// A compiled script build kept for reuse, keyed by the name and the sources it was built from.
    /// </summary>
    internal class General
    {
        public string Name { get; set; }

        public string[] Sources { get; set; }

        public CompilerResults Results { get; set; }

        public CompilerResults Build()
        {
            return this.Results;
        }
    }

    internal static class GeneralExtensions
    {
        /// <summary>
        /// True only for a General built from the same name and sources; null or any other object
        /// never matches.
        /// </summary>
        public static bool Matches(this object build, string name, string[] sources)
        {
            General general = build as General;
            return general != null && general.Name == name && general.Sources != null && sources != null && general.Sources.SequenceEqual(sources);
        }
    }
}
