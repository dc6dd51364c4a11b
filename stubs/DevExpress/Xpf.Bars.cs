// Stands in for DevExpress.Xpf.Bars (DevExpress WPF): a plain WPF tool bar of buttons.
using System.Windows.Controls;

namespace DevExpress.Xpf.Bars
{
    public class ToolBarControl : ToolBar
    {
    }

    /// <summary>Content and Command come from Button.</summary>
    public class BarButtonItem : Button
    {
    }
}
