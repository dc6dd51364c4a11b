using System.ServiceModel;
using Ralderel.PSupport;

namespace BulletinClientProxies
{
    internal partial class BulletinServiceClient : ClientBase<IBulletinService>, IBulletinService
    {
    }
}
