using System;
using System.Windows;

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
            Application app = new Application() { ShutdownMode = ShutdownMode.OnMainWindowClose };
            MainWindow = new MainWindow();
            return app.Run(MainWindow);
        }
    }
}
