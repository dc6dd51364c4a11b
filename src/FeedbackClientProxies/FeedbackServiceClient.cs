using System.ServiceModel;
using Ralderel.PSupport;

namespace FeedbackClientProxies
{
    internal partial class FeedbackServiceClient : ClientBase<IFeedbackService>, IFeedbackService
    {
    }
}
