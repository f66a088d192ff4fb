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
        Failure
    }
}
