/*
 * Client of the bulletin service: the constructors set up the endpoint, and GetBulletins forwards
 * its three arguments to the service channel and returns the answer as it is.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ralderel.PSupport;

namespace BulletinClientProxies
{
    internal partial class BulletinServiceClient
    {
        public BulletinServiceClient()
        {
        }

        public BulletinServiceClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public BulletinServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public Bulletin[] GetBulletins(string productName, string version, string cultureName)
        {
            // Errors of the call are not caught here; BulletinFeed.Load catches the communication
            // and timeout ones.
            return Channel.GetBulletins(productName, version, cultureName);
        }
    }
}
