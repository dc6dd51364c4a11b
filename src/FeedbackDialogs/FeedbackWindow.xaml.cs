using System.Windows;
using System.Windows.Controls;
using Ralderel.PSupport;

namespace FeedbackDialogs
{
    /// <summary>
    /// Interaction logic for FeedbackWindow.xaml
    /// </summary>
    internal partial class FeedbackWindow
    {
        /// <summary>
        /// Null when DataContext is unset or is not a Feedback instance, because the as-cast yields
        /// null instead of throwing.
        /// </summary>
        public Feedback Feedback => (DataContext as Feedback);

        public FeedbackWindow()
        {
            InitializeComponent();
        }

        void buttonOK_Click(object sender, RoutedEventArgs e)
        {
        }

        void comboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        bool CheckFeedback(Feedback feedback)
        {
            return true;
        }
    }
}
