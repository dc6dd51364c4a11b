/*
 * Provides one shared provider that allows insertion at every offset and lets any requested
 * segment be deleted in full.
 */
using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Editing;

namespace OpenSections
{
    sealed internal class OpenSectionProvider : IReadOnlySectionProvider
    {
        public static readonly object Instance = new OpenSectionProvider();

        public bool CanInsert(int offset)
        {
            return true;
        }

        /// <summary>
        /// The whole segment may be deleted.
        /// </summary>
        public IEnumerable<ICSharpCode.AvalonEdit.Document.ISegment> GetDeletableSegments(ICSharpCode.AvalonEdit.Document.ISegment segment)
        {
            // The request itself is the only result: a segment at offset 10 with length 5 yields
            // one segment covering offsets 10 to 15.
            return new[] { segment };
        }
    }
}
