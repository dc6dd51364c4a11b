using System.Windows;
using DockingPanels;

namespace Cysavik
{
    /// <summary>
    /// The main window: its view model is MainViewModel and its content the document manager.
    /// </summary>
    internal class MainWindow : Window
    {
        /// <summary>
        /// Hosts the open documents and tells which character encoding they use.
        /// </summary>
        public DocumentManager DocumentManagerControl { get; }

        public MainWindow()
        {
            Title = "Cysavik";
            Width = 1024;
            Height = 768;
            DataContext = new MainViewModel();
            Content = DocumentManagerControl = new DocumentManager();
        }
    }
}
