using System.Windows.Controls;

namespace BulletinStrip
{
    /// <summary>
    /// Strip that shows the bulletins inside a panel of the main window.
    /// </summary>
    internal class BulletinStripView : Control
    {
    }
}
