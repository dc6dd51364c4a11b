/*
 * Exposes a TextEditor to UI automation as a read-only Document control. The peer answers the
 * Value pattern itself, reporting the editor's text as the value, and hands every other pattern to
 * the framework element peer. Writes through the Value pattern are refused, which matches
 * IsReadOnly being true.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// An automation peer for <see cref="TextEditor"/>.
    /// </summary>
    public class TextEditorAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Creates a new automation peer for the specified editor.
        /// </summary>
        public TextEditorAutomationPeer(TextEditor owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Casts the base owner, which the constructor set to the TextEditor passed in, so the cast
        /// cannot fail for peers built here.
        /// </summary>
        TextEditor Owner
        {
            get { return (TextEditor)base.Owner; }
        }

        #region IValueProvider implementation

        /// <summary>
        /// Always throws, so automation clients cannot change the document through this pattern.
        /// </summary>
        void IValueProvider.SetValue(string value)
        {
            throw new InvalidOperationException();
        }

        string IValueProvider.Value
        {
            get
            {
                // Reads Owner.Text on every query, so the value always reflects the current
                // document.
                return Owner.Text;
            }
        }

        bool IValueProvider.IsReadOnly
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <inheritdoc/>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Document;
        }

        /// <inheritdoc/>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning this makes the peer serve as its own IValueProvider.
            if (patternInterface == PatternInterface.Value)
                return this;
            else
                return base.GetPattern(patternInterface);
        }

        internal void UpdateState(bool a, bool b)
        {
        }
    }
}
