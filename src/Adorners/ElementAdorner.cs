/*
 * Defines a WPF adorner that draws nothing: it reports zero visual children, returns no child
 * visual and arranges itself to an empty size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Adorners
{
    internal class ElementAdorner : Adorner
    {
        internal ElementAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 0;
            }
        }

        protected override Visual GetVisualChild(int a)
        {
            return default(Visual);
        }

        /// <summary>
        /// Returns a 0 by 0 size whatever size is offered, so the adorner takes up no layout space.
        /// </summary>
        protected override Size ArrangeOverride(Size a)
        {
            return default(Size);
        }
    }
}
