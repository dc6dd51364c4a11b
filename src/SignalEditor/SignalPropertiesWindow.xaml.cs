using System;
using System.Windows;
using Cysavik.Kernel;

namespace SignalEditor
{
    /// <summary>
    /// Edits one signal (its DataContext); OK closes with DialogResult true.
    /// </summary>
    internal partial class SignalPropertiesWindow : Window
    {
        public SignalPropertiesWindow()
        {
            InitializeComponent();
            comboFormat.ItemsSource = Enum.GetValues(typeof(BSSignalFormat));
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
