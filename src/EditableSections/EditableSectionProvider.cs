/*
 * Provides one shared read-only section provider, typed as object, that allows insertion at every
 * offset but returns null instead of a list of deletable segments.
 */
using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Editing;

namespace EditableSections
{
    sealed internal class EditableSectionProvider : IReadOnlySectionProvider
    {
        public static readonly object Instance = new EditableSectionProvider();

        public bool CanInsert(int offset)
        {
            return true;
        }

        public IEnumerable<ICSharpCode.AvalonEdit.Document.ISegment> GetDeletableSegments(ICSharpCode.AvalonEdit.Document.ISegment segment)
        {
            return null;
        }
    }
}
