using System.Runtime.Serialization;

namespace Ralderel.PSupport
{
    /// <summary>
    /// Kind of a bulletin; Namespace and member names are part of the wire contract shared with
    /// the service.
    /// </summary>
    [DataContract(
        Namespace = "http://ws.ralderel.com",
        Name = "BulletinType"
        )]
    public enum BulletinType
    {
        [EnumMember]
        Info = 0,

        [EnumMember]
        Update = 1,

        [EnumMember]
        Warning = 2
    }
}
