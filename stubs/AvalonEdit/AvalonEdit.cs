// Stand-in for the AvalonEdit editor library (ICSharpCode.AvalonEdit): only the members the program's files use.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

// The program overrides members that are protected internal here (VisualLineElement.OnMouseDown)
// and reads FoldingManager.textViews.
[assembly: InternalsVisibleTo("Cysavik")]

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// The editor control; here it only holds its text.
    /// </summary>
    public class TextEditor : Control
    {
        public string Text { get; set; } = string.Empty;
    }

    /// <summary>
    /// Options of a text editor.
    /// </summary>
    public class TextEditorOptions
    {
    }

    /// <summary>
    /// A part of the editor that raises document and option changes.
    /// </summary>
    public interface ITextEditorComponent
    {
        event EventHandler DocumentChanged;

        event PropertyChangedEventHandler OptionChanged;
    }
}
