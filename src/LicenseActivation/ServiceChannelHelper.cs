using System.ServiceModel;

namespace LicenseActivation
{
    internal static class ServiceChannelHelper
    {
        /// <summary>
        /// Opens a channel to the endpoint of that name in the app config.
        /// </summary>
        public static T GetServiceChannel<T>(string endpointConfigurationName)
        {
            return new ChannelFactory<T>(endpointConfigurationName).CreateChannel();
        }
    }
}
