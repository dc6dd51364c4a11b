/*
 * Defines two weak event managers for ITextEditorComponent, one for each event: DocumentChanged
 * and OptionChanged. Each passes itself and the component type to WeakEventManagerBase, and
 * overrides only StartListening and StopListening, which attach and detach DeliverEvent on the
 * source's event.
 */
using System.Runtime.CompilerServices;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// Contains weak event managers for the AvalonEdit controls.
    /// </summary>
    static public class TextEditorWeakEventManager
    {
        /// <summary>
        /// The WeakEventManager for the <see cref="ITextEditorComponent.DocumentChanged"/> event.
        /// </summary>
        public sealed class DocumentChanged : WeakEventManagerBase<DocumentChanged, ITextEditorComponent>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void StartListening(ITextEditorComponent source)
            {
                // The handler added here is the same DeliverEvent method that StopListening
                // removes, so the two delegates compare equal and the removal matches.
                source.DocumentChanged += DeliverEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void StopListening(ITextEditorComponent source)
            {
                source.DocumentChanged -= DeliverEvent;
            }
        }

        /// <summary>
        /// The WeakEventManager for the <see cref="ITextEditorComponent.OptionChanged"/> event.
        /// </summary>
        public sealed class OptionChanged : WeakEventManagerBase<OptionChanged, ITextEditorComponent>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void StartListening(ITextEditorComponent source)
            {
                // Mirrors DocumentChanged, but subscribes to the OptionChanged event instead.
                source.OptionChanged += DeliverEvent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void StopListening(ITextEditorComponent source)
            {
                source.OptionChanged -= DeliverEvent;
            }
        }
    }
}
