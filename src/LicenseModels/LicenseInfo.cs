using System.Runtime.Serialization;

namespace LicenseModels
{
    /// <summary>
    /// Licence record returned by a successful activation: the product and user it was issued to,
    /// and the contact details the activation window stores in the exe's appSettings.
    /// </summary>
    [DataContract(Namespace = "http://ws.ralderel.com", Name = "LicenseInfo")]
    public class LicenseInfo
    {
        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string UserSN { get; set; }

        [DataMember]
        public string ContactCompany { get; set; }

        [DataMember]
        public string ContactName { get; set; }

        [DataMember]
        public string ContactPhone { get; set; }

        [DataMember]
        public string ContactAddress { get; set; }
    }
}
