/*
 * Declares the WCF feedback contract, whose single operation submits a Feedback and returns an
 * int.
 */
using System.ServiceModel;

namespace Ralderel.PSupport
{
    [ServiceContract(Namespace="http://ws.ralderel.com", Name="FeedbackService")]
    public interface IFeedbackService
    {
        [OperationContract]
        int AddFeedback(string productName, string version, Feedback feedback);
    }
}
