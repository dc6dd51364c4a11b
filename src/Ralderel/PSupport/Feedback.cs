/*
 * Carries one user feedback entry as a data contract and is the argument that
 * IFeedbackService.AddFeedback takes. Its properties are unchecked get/set wrappers over private
 * fields, so null text and any ID values are sent as given.
 */
using System;

using System.Runtime.Serialization;


namespace Ralderel.PSupport
{
    /// <summary>
    /// Name and Namespace are set explicitly to the same namespace the bulletin types use, so both
    /// contracts share one XML namespace, and changing them breaks existing clients.
    /// </summary>
    [DataContract(
        Namespace = "http://ws.ralderel.com",
        Name = "Feedback"
        )]
    public class Feedback
    {
        private int _id;
        private int _productId;
        private FeedbackType _type;
        private string _title;
        private string _description;
        private string _responder;
        private string _responderContact;
        private long _createTime;

        /// <summary>
        /// ID and CreateTime are ordinary members, so whatever value the caller sets is serialized,
        /// and nothing in this class assigns them.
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
        public FeedbackType Type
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
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember]
        public string Responder
        {
            get { return _responder; }
            set { _responder = value; }
        }

        /// <summary>
        /// Responder and ResponderContact are free-form strings with no format check.
        /// </summary>
        [DataMember]
        public string ResponderContact
        {
            get { return _responderContact; }
            set { _responderContact = value; }
        }

        [DataMember]
        public long CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
    }
}
