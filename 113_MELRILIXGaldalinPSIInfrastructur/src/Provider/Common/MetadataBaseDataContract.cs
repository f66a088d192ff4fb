using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common
{
    /// <summary>
    /// Root Class for LinkEx metadata
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/", IsNullable = true)]
    [DataContract(Namespace = "http://schemas.example/galdalin.net/psi/")]
    [KnownType(typeof(ClientMetadataDataContract))]
    [XmlInclude(typeof(ClientMetadataDataContract))]
    public class MetadataBaseDataContract
    {
        /// <summary>
        /// Additional information to be stored in key-value schema.
        /// This is used as additional storage element for Metadata.
        /// </summary>
        [DataMember()]
        [XmlElement]
        public List<KeyValuePair<string, string>> AdditionalInformation { get; set; }
        
        /// <summary>
        /// Linked entity type i.e. Client, Staff
        /// </summary>
        [DataMember()]
        [XmlElement]
        public int EntityType { get; set; }
    }

    /// <summary>
    /// The metadata contract for Client to be used in LinkProductEx.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://schemas.example/galdalin.net/psi/", IsNullable = true)]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.example/galdalin.net/psi/")]
    [DataContract(Namespace = "http://schemas.example/galdalin.net/psi/")]
    public class ClientMetadataDataContract : MetadataBaseDataContract
    {
        /// <summary>
        /// The Client ID
        /// </summary>
        [DataMember(Order = 1)]
        [XmlElement]
        public string ClientID { get; set; }

        /// <summary>
        /// The Client Sub ID
        /// </summary>
        [DataMember(Order = 2)]
        [XmlElement]
        public string ClientSubID { get; set; }

        /// <summary>
        /// The Fedaral ID of the Client
        /// </summary>
        [DataMember(Order = 3)]
        [XmlElement]
        public string FederalId { get; set; }

        /// <summary>
        /// The client name line 1
        /// </summary>
        [DataMember(Order = 4)]
        [XmlElement]
        public string NameLine1 { get; set; }

        /// <summary>
        /// The Client name line 2
        /// </summary>
        [DataMember(Order=5)]
        [XmlElement]
        public string NameLine2 { get; set; }

        /// <summary>
        /// The client sort name.
        /// </summary>
        [DataMember(Order = 6)]
        [XmlElement]
        public string SortName { get; set; }

        /// <summary>
        /// The client type.
        /// </summary>
        [DataMember(Order = 7)]
        [XmlElement]
        public string ClientType { get; set; }
    }

}
