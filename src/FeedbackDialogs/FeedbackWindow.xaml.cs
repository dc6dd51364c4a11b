/*
 * Sends the Feedback object bound as this window's DataContext. On OK it checks the feedback
 * through FeedbackSender.Check and sends it with a new FeedbackServiceClient. It then shows the
 * number returned for the feedback. The combo box writes the chosen FeedbackType into the same
 * bound object, so the send uses whatever type is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using FeedbackClientProxies;
using Ralderel.PSupport;

namespace FeedbackDialogs
{
    /// <summary>
    /// Interaction logic for FeedbackWindow.xaml
    /// </summary>
    internal partial class FeedbackWindow
    {
        /// <summary>
        /// Null when the DataContext is not a Feedback, which is why the combo box handler checks
        /// it before writing.
        /// </summary>
        public Feedback Feedback => (DataContext as Feedback);

        public FeedbackWindow()
        {
            InitializeComponent();
        }

        void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckFeedback(Feedback))
            {
                ThemedMessageBox.Show(Title, "Please enter a title and a description.", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                int id = FeedbackSender.Send(new FeedbackServiceClient(), Feedback);
                ThemedMessageBox.Show(Title, $"Thank you. Your feedback was received as number {id}.", MessageBoxButton.OK, MessageBoxImage.Information);
                // Set only after a successful send, so when a send fails the dialog stays open and
                // the user can try again.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                ThemedMessageBox.Show(Title, "The feedback could not be sent: " + ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        void comboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Feedback != null && comboBoxType.SelectedItem is FeedbackType type)
                Feedback.Type = type;
        }

        bool CheckFeedback(Feedback feedback)
        {
            return FeedbackSender.Check(feedback);
        }
    }
}
