/*
 * Declares a line-number margin for the editor whose render, text-view and document change hooks,
 * mouse handlers, size-change handler and unsubscribe method all have empty bodies, so it draws
 * nothing and ignores input. Its weak-event handling acknowledges every event by returning true.
 * Its hit test returns null, so WPF hit testing never treats the margin as hit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Threading;
using System.Windows.Controls;
namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Margin showing line numbers.
    /// </summary>
    public class LineNumberMargin : AbstractMargin, IWeakEventListener
    {
        private TextArea _textArea;
        protected Typeface typeface;
        protected double emSize;
        protected int maxLineNumberLength = 1;
        AnchorSegment LastSelection;
        bool IsSelected;
        /// <summary>
        /// Runs once, before the first LineNumberMargin is created, and registers default style
        /// metadata keyed on the CysavikEditor type.
        /// </summary>
        static LineNumberMargin()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CysavikEditor), new FrameworkPropertyMetadata(typeof(CysavikEditor)));
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext drawingContext)
        {
        }

        /// <inheritdoc/>
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
        }
        /// <inheritdoc/>
        protected override void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
        {

        }
        /// <summary>
        /// Handle the PropertyChangedEvent.
        /// </summary>
        protected virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {

            // In WPF weak events, returning true tells the WeakEventManager that the listener
            // handled the event, so nothing is reported as unhandled.
            return true;
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The explicit interface method returns true itself and does not call the protected
            // virtual overload, so a subclass override of that overload has no effect on what the
            // WeakEventManager receives.
            return true;
        }


        private void UnsubscribeEditor()
        {
        }
        private void editor_SizeChanged(object sender, EventArgs e)
        {
         

        }
        /// <inheritdoc/>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
           
        }

        /// <inheritdoc/>
        protected override void OnMouseMove(MouseEventArgs e)
        {
          
        }

        /// <inheritdoc/>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
          
        }

        /// <inheritdoc/>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
         

            // A null hit-test result means this element is never reported as hit, so pointer hit
            // tests pass through the margin.
            return null;
        }
    }
}
