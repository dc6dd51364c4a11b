/*
 * Carries one bulletin across the WCF bulletin service as a data contract, and arrays of it are
 * what IBulletinService.GetBulletins returns. Every property is a plain get/set over a private
 * field with no checks, so null strings and any numeric values pass through unchanged.
 */
using System;

using System.Runtime.Serialization;

namespace Ralderel.PSupport
{
    /// <summary>
    /// The explicit Name and Namespace fix the type's wire identity, so renaming the class or
    /// moving its CLR namespace leaves clients unaffected, while changing either value breaks
    /// existing proxies.
    /// </summary>
    [DataContract(
        Namespace = "http://ws.ralderel.com",
        Name = "Bulletin"
        )]
    public class Bulletin
    {
        private int _id;
        private int _productId;
        private BulletinType _type;
        private string _title;
        private string _content;
        private string _url;
        private string _culture;
        private long _beginTime;
        private long _endTime;
        private long _createTime;

        /// <summary>
        /// Only the properties carry DataMember, so the private fields are serialized under the
        /// property names, and with no Order set the serializer writes members alphabetically.
        /// </summary>
        [DataMember]
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        [DataMember]
        public int ProductID
        {
            get { return _productId; }
            set { _productId = value; }
        }

        [DataMember]
        public BulletinType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [DataMember]
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        [DataMember]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        [DataMember]
        public string Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }

        /// <summary>
        /// BeginTime, EndTime and CreateTime are raw long values, and nothing here checks that
        /// BeginTime comes before EndTime.
        /// </summary>
        [DataMember]
        public long BeginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        [DataMember]
        public long EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        [DataMember]
        public long CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
    }
}
