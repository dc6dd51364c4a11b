using System;
using System.Windows;
using Cysavik.Services;

namespace Cysavik
{
    /// <summary>
    /// Entry point of the program: creates the WPF application and the main window, and keeps the
    /// window where the settings views can reach it.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main window of the running program; null until Main has created it.
        /// </summary>
        public static MainWindow MainWindow { get; private set; }

        [STAThread]
        public static int Main(string[] args)
        {
            LogHelper.Configure();
            App app = new App();
            app.InitializeComponent();
            MainWindow = new MainWindow();
            // The main window's view model has loaded the settings; the kept theme applies before
            // the window shows, and the settings are saved once the window has closed.
            if (ApplicationOptions.instance().Settings.ViewSettings.ApplicationThemeName == "DarkViolet")
                ((MainViewModel)MainWindow.DataContext).OnExecute_CommandThemeDViolet();
            int exitCode = app.Run(MainWindow);
            if (!ApplicationOptions.instance().Save())
                LogHelper.WriteLog(ErrorLevel.Warning, "failed: Program.Main()::ApplicationOptions.Save()");
            return exitCode;
        }
    }
}
