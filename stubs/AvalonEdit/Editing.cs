// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit.Editing): only the members the program's files use.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// A margin beside the text view.
    /// </summary>
    public abstract class AbstractMargin : FrameworkElement
    {
        /// <summary>
        /// Called when the margin is moved to another text view.
        /// </summary>
        protected virtual void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
        }

        /// <summary>
        /// Called when the shown document is replaced.
        /// </summary>
        protected virtual void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
        {
        }
    }

    /// <summary>
    /// The editing area: text view, caret and selection.
    /// </summary>
    public class TextArea : Control
    {
    }

    /// <summary>
    /// Decides which parts of the document may be changed.
    /// </summary>
    public interface IReadOnlySectionProvider
    {
        bool CanInsert(int offset);

        IEnumerable<ISegment> GetDeletableSegments(ISegment segment);
    }
}
