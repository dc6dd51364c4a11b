using System.ComponentModel;
using System.Windows;
using Cysavik.Models;
using Cysavik.Services;

namespace Cysavik
{
    /// <summary>
    /// The main window: its view model is MainViewModel, which loads the settings; its size, state
    /// and explorer width come from AppSettingsView and go back there when it closes.
    /// </summary>
    internal partial class MainWindow : Window
    {
        public MainWindow()
        {
            DataContext = new MainViewModel();
            InitializeComponent();

            AppSettingsView view = ApplicationOptions.instance().Settings.ViewSettings;
            Width = view.MainWindowWidth;
            Height = view.MainWindowHeight;
            WindowState = (WindowState)view.MainWindowState;
            explorerColumn.Width = new GridLength(view.MainWindowExplorerWidth);
        }

        /// <summary>
        /// The port list is read again from the machine each time it opens.
        /// </summary>
        private void OnPortsDropDownOpened(object sender, System.EventArgs e)
        {
            ((MainViewModel)DataContext).RefreshCommPorts();
        }

        /// <summary>
        /// Program.Main saves the settings once the window has closed. A minimized window is kept
        /// as normal, so the next start shows it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // A changed case project asks to be saved first (Exit closes this window too); Cancel
            // keeps the window open.
            e.Cancel = !(((MainViewModel)DataContext).QueryCloseCaseProject() && ((MainViewModel)DataContext).QueryCloseSignalProject());
            base.OnClosing(e);
            if (e.Cancel)
                return;
            AppSettingsView view = ApplicationOptions.instance().Settings.ViewSettings;
            view.MainWindowState = WindowState == WindowState.Minimized ? AppSettingsWindowState.Normal : (AppSettingsWindowState)WindowState;
            view.MainWindowWidth = RestoreBounds.Width;
            view.MainWindowHeight = RestoreBounds.Height;
            view.MainWindowExplorerWidth = explorerColumn.ActualWidth;
        }
    }
}
