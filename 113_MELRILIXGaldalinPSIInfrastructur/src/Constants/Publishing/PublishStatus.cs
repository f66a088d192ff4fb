using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing
{
    /// <summary>
    /// Publish Status
    /// </summary>
    public enum PublishStatus
    {
        /// <summary>
        /// Success
        /// </summary>
        [XmlEnum(Name = "success")]
        Success,

        /// <summary>
        /// Partial Failure
        /// </summary>
        [XmlEnum(Name = "partialfailure")]
        PartialFailure,

        /// <summary>
        /// Failure
        /// </summary>
        [XmlEnum(Name = "failure")]
        Failure,

        // The batch publish (082) states: 3, 4 and 5, numbers no other member has (the tree never numbers them).
        Failed = 3,
        RejectFile = 4,
        AcceptFile = 5
    }
}
