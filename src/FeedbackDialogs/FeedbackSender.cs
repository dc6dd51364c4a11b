using System;
using Cysavik.Utilities;
using Ralderel.PSupport;

namespace FeedbackDialogs
{
    /// <summary>
    /// What the feedback window does with a feedback, apart from the window.
    /// </summary>
    internal static class FeedbackSender
    {
        /// <summary>
        /// A feedback can be sent only with a title and a description.
        /// </summary>
        public static bool Check(Feedback feedback)
        {
            return feedback != null && !string.IsNullOrWhiteSpace(feedback.Title) && !string.IsNullOrWhiteSpace(feedback.Description);
        }

        /// <summary>
        /// Sends the feedback for this program's name and version (CreateTime in UTC ticks);
        /// returns the id the service gave it.
        /// </summary>
        public static int Send(IFeedbackService service, Feedback feedback)
        {
            feedback.CreateTime = DateTime.UtcNow.Ticks;
            return service.AddFeedback(Info.ProductName, Info.Version, feedback);
        }
    }
}
