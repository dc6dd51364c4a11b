using System.ServiceModel;

namespace LicenseActivation
{
    internal static class ServiceChannelHelper
    {
        /// <summary>
        /// Opens a channel to the endpoint of that name in the app config, at another address when
        /// one is given.
        /// </summary>
        public static T GetServiceChannel<T>(string endpointConfigurationName, EndpointAddress remoteAddress = null)
        {
            return (remoteAddress == null ? new ChannelFactory<T>(endpointConfigurationName) : new ChannelFactory<T>(endpointConfigurationName, remoteAddress)).CreateChannel();
        }
    }
}
