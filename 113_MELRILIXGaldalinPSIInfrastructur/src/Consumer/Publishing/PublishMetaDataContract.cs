using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// This class is DataContract of Publish Meta Data
    /// </summary>
    [Serializable]
    [DataContract(Name = "PublishMetaDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    [KnownType(typeof(PublishMetaDataContract))]
    public class PublishMetaDataContract : IPublishMetaDataDataContract
    {
       /// <summary>
       /// File Guid
       /// </summary>
        [DataMember]
        [XmlElement]
        public System.Guid FileGuid { get; set; }

        /// <summary>
        /// File Path
        /// </summary>
        [DataMember]
        [XmlElement]
        public string FilePath { get; set; }

        /// <summary>
        /// Publish Method ID
        /// </summary>
         [DataMember]
        [XmlElement]
        public int MethodID{ get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PublishMetaDataContract() { }
    }
}
