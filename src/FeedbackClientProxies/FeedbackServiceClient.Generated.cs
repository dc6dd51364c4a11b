/*
 * WCF client for the feedback service; AddFeedback passes its arguments through the channel and
 * returns the service's reply.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ralderel.PSupport;

namespace FeedbackClientProxies
{
    internal partial class FeedbackServiceClient
    {
        public FeedbackServiceClient()
        {
        }

        /// <summary>
        /// The name selects an endpoint from the application's configuration.
        /// </summary>
        public FeedbackServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public FeedbackServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public int AddFeedback(string productName, string version, Feedback feedback)
        {
            return Channel.AddFeedback(productName, version, feedback);
        }
    }
}
