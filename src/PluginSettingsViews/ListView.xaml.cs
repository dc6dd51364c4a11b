using System.Windows.Controls;

namespace PluginSettingsViews
{
    /// <summary>
    /// ListView.xaml 的交互逻辑
    /// </summary>
    internal partial class PluginsSettingsView : UserControl
    {
        /// <summary>
        /// Each row shows the Name and Assembly of an item in listViewData: the plugins the
        /// program options found at start.
        /// </summary>
        public PluginsSettingsView()
        {
            InitializeComponent();
            listViewData.ItemsSource = Cysavik.Services.ApplicationOptions.instance().Plugins;
        }
    }
}
