/*
 * Carries a numeric error code and its description as a struct, serialized under the publishing
 * namespace by both the data contract and XML serializers.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Common
{
    /// <summary>
    /// Error code and description returned by PSI operations
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/", Name = "ErrorInfo")]
    public struct ErrorInfo
    {
        [DataMember]
        [XmlElement]
        public int ErrorCode { get; set; }

        [DataMember]
        [XmlElement]
        public string ErrorDescription { get; set; }
    }
}
