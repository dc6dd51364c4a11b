/*
 * Contract for types that apply options onto an AvalonEdit TextEditorOptions instance.
 */
using System.Security.Cryptography;

namespace EditorOptionsHandling
{
    internal interface IEditorOptionsApplier
    {
        void ApplyOptions(ICSharpCode.AvalonEdit.TextEditorOptions p0);
    }
}
