using System.Runtime.Serialization;

namespace LicenseModels
{
    /// <summary>
    /// A licence as the service hands it out: the licence element and the issuer's signature over
    /// it, so the client can verify it instead of trusting a bare serial number.
    /// </summary>
    [DataContract(Namespace = "http://ws.ralderel.example", Name = "ElementToken")]
    public class ElementToken
    {
        [DataMember]
        public string Element { get; set; }

        [DataMember]
        public byte[] Signature { get; set; }
    }
}
