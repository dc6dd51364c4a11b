/*
 * A record of four strings that is serialized with the service, matched by the contract's Name and
 * Namespace.
 */
using System.Runtime.Serialization;

namespace Subscriptions
{
    /// <summary>Release information of a product, as returned by GetLatestProduct.</summary>
    [DataContract(Namespace = "http://ws.ralderel.example", Name = "Product")]
    public class Product
    {
        /// <summary>
        /// No DataMember sets a Name, so each property's name is its wire name, and renaming one
        /// changes the contract.
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string Url { get; set; }
    }
}
