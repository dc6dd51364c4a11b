/*
 * Every cell gets null from this selector, so it picks no template itself, and GetCellKey likewise
 * always returns null.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace CaseEditor.TemplateSelectors
{
    internal class GridCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object a, DependencyObject b)
        {
            return null;
        }

        string GetCellKey(GridCellData gridCellData)
        {
            return null;
        }
    }
}
