using System.Windows.Controls;

namespace PluginSettingsViews
{
    /// <summary>
    /// ListView.xaml 的交互逻辑
    /// </summary>
    internal partial class PluginsSettingsView : UserControl
    {
        /// <summary>
        /// Each row shows the Name and Assembly of an item in listViewData.
        /// </summary>
        public PluginsSettingsView()
        {
            InitializeComponent();
        }
    }
}
