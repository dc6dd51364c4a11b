using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Timeline2
{
    internal partial class TimelinePanel : System.Windows.Controls.Panel, System.Windows.Controls.Primitives.IScrollInfo, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// When the window changes, display behavior
        /// </summary>
        internal enum OverlapBehavior
        {
            /// <summary>
            ///  Stretched cell size to fit the window
            /// </summary>
            Stretch = 1,
            /// <summary>
            /// Close after reaching a set size
            /// </summary>
            Hide = 2,
            /// <summary>
            /// Nothing is done to maintain cell size
            /// </summary>
            None = 3
        }
    }
}
