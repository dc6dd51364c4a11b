using System.Runtime.Serialization;

namespace Ralderel.PSupport
{
    /// <summary>
    /// Kind of a feedback; Namespace and member names are part of the wire contract shared with
    /// the service.
    /// </summary>
    [DataContract(
        Namespace = "http://ws.ralderel.com",
        Name = "FeedbackType"
        )]
    public enum FeedbackType
    {
        [EnumMember]
        Suggestion = 0,

        [EnumMember]
        Bug = 1,

        [EnumMember]
        Question = 2
    }
}
