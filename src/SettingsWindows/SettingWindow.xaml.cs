/*
 * Dialog that hosts the general and project views over one AppSettings. Setting Settings passes
 * its GeneralSettings and ProjectSettings parts to the two views. OK applies the general view,
 * then the project view, sets DialogResult to true and closes. Cancel only closes.
 */
using System.Windows;

namespace SettingsWindows
{
    /// <summary>
    /// 设置界面接口
    /// </summary>
    internal partial class SettingsWindow : DevExpress.Xpf.Core.DXWindow
    {
        #region Properties

        /// <summary>
        /// 程序配置
        /// </summary>
        public Cysavik.Models.AppSettings Settings
        {
            get { return DataContext as Cysavik.Models.AppSettings; }
            set
            {
                DataContext = value;
                // A null AppSettings hands null to both views, which then skip InitUI.
                viewAppSettingsGeneral.Settings = value?.GeneralSettings;
                viewAppSettingsProject.Settings = value?.ProjectSettings;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public SettingsWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            viewAppSettingsGeneral.ApplySettings();
            viewAppSettingsProject.ApplyProjectSettings();
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
