/*
 * Request to publish files to a document link: a transaction id, metadata, entity and work object
 * ids, tax year, country, tax system, client id, document class fields and a list of additional
 * files. The constructor fills in defaults, and the attributes register derived types for both XML
 * and data contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// XmlInclude and the KnownType attributes let the serializers accept
    /// DocAdditionalFileInfoDataContract and the listed metadata types where a base or interface
    /// type is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DocAdditionalFileInfoDataContract))]
    [XmlType(AnonymousType=true, Namespace = "http://www.melrilix.com/galdalin.net/")]
    [XmlRootAttribute(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = true)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/", Name = "PublishToDocNewLinkExDataContract")]
    [KnownType(typeof(ClientMetadataDataContract))]
    [KnownType(typeof(MetadataBaseDataContract))]
    [KnownType(typeof(DocAdditionalFileInfoDataContract))]
    public class PublishToDocNewLinkExDataContract : IPublishToDocNewLinkExDataContract
    {
        /// <summary>
        /// These defaults apply only to instances built in code, since the data contract serializer
        /// does not run this constructor when it deserializes.
        /// </summary>
        public PublishToDocNewLinkExDataContract()
        {
            EntityType = 2; // Default to 2 (For NG client)
            CountryCode = "CDN"; // Default to Canada country code
            TaxSystem = "1"; //Default to ProSystem cx 
            // Takes the year before the current local year, written as four digits with the
            // invariant culture.
            TaxYear = DateTime.Now.AddYears(-1).ToString("yyyy", CultureInfo.InvariantCulture); // Default to NG client tax year
            // Each new instance gets a fresh transaction id.
            TransactionID = Guid.NewGuid();
        }
        /// <summary>
        /// The list holds an interface type, so XmlSerializer skips it and only the data contract
        /// serializer carries it.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public List<IDocAdditionalFileInfoDataContract> FileList { get; set; }

        [XmlElement]
        [DataMember]
        public Guid TransactionID { get; set; }

        [XmlElement]
        [DataMember]
        public MetadataBaseDataContract Metadata { get; set; }

        [XmlElement]
        [DataMember]
        public int EntityType { get; set; }

        [XmlElement]
        [DataMember]
        public Guid EntityGuid { get; set; }

        [XmlElement]
        [DataMember]
        public Guid WorkObjectGuid { get; set; }

        [XmlElement]
        [DataMember]
        public string TaxYear { get; set; }

        [XmlElement]
        [DataMember]
        public string CountryCode { get; set; }

        [XmlElement]
        [DataMember]
        public string TaxSystem { get; set; }

        [XmlElement]
        [DataMember]
        public string ClientID { get; set; }

        [XmlElement]
        [DataMember]
        public string DocumentClass { get; set; }

        [XmlElement]
        [DataMember]
        public string DocumentSubClass { get; set; }

        [XmlElement]
        [DataMember]
        public string DocumentType { get; set; }
    }
}
