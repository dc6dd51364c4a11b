using System.ServiceModel;
using LicenseModels;

namespace LicenseActivation
{
    /// <summary>
    /// Licence server contract. The endpoint is looked up in the app config by its name
    /// (NetTcpBinding_IApplicationService) with the full type name as contract (Mono's WCF finds
    /// the contract type by that name).
    /// </summary>
    [ServiceContract(Namespace = "http://ws.ralderel.com", Name = "ApplicationService")]
    public interface IApplicationService
    {
        /// <summary>
        /// Returns the licence record when the server accepts the serial numbers, null when it
        /// refuses them.
        /// </summary>
        [OperationContract]
        LicenseInfo Activate(string userSN, string licenseSN, string deviceSN, string mode);
    }
}
