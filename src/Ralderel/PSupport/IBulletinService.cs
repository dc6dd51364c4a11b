/*
 * Declares the WCF bulletin contract, whose one operation returns bulletins for a product, version
 * and culture name.
 */
using System.ServiceModel;


namespace Ralderel.PSupport
{
    [ServiceContract(
        Namespace = "http://ws.ralderel.com",
        Name = "BulletinService"
        )]
    public interface IBulletinService
    {
        [OperationContract]
        Bulletin[] GetBulletins(string productName, string version, string cultureName);
    }
}
