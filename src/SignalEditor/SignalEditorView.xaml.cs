using System.Windows;
using System.Windows.Controls;

namespace SignalEditor
{
    /// <summary>
    /// The signal editor: a toolbar of the view model's commands over a grid of the project's signals.
    /// </summary>
    internal partial class SignalEditorView : UserControl
    {
        public SignalEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The refresh command has no property to bind to.
        /// </summary>
        private void OnClickRefresh(object sender, RoutedEventArgs e)
        {
            (DataContext as SignalEditorViewModel)?.GetRefreshCommand().Execute(null);
        }
    }
}
