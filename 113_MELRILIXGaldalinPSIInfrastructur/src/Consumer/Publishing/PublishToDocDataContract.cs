using System;
using System.Collections.Generic;
using System.Globalization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// DataContract class to hold the data to Publish to DMS.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PublishToDocDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    [KnownType(typeof(DocFileInfoDataContract))]
    [KnownType(typeof(DocAdditionalFileInfoDataContract))]
    public class PublishToDocDataContract : IPublishToDocDataContract 
    {

        /// <summary>
        /// Gets or sets the entity type.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        [DataMember]
        [XmlElement]
        public int EntityType { get; set; }

        /// <summary>
        /// Gets or sets the entity GUID.
        /// </summary>
        /// <value>
        /// The entity GUID.
        /// </value>
        [DataMember]
        [XmlElement]
        public Guid EntityGuid { get; set; }

        /// <summary>
        /// Gets or sets the work object GUID.
        /// </summary>
        /// <value>
        /// The work object GUID.
        /// </value>
        [DataMember]
        [XmlElement]
        public Guid WorkObjectGuid { get; set; }

        /// <summary>
        /// Gets the tax year.
        /// </summary>
        /// <value>
        /// The tax year.
        /// </value>
        [DataMember]
        [XmlElement]
        public string TaxYear { get; set; }

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        [DataMember]
        [XmlElement]
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets the tax system code.
        /// </summary>
        /// <value>
        /// The tax system code.
        /// </value>
        [DataMember]
        [XmlElement]
        public string TaxSystem { get; set; }

        /// <summary>
        /// Gets or sets the client ID.
        /// </summary>
        /// <value>
        /// The client ID.
        /// </value>
        [DataMember]
        [XmlElement]
        public string ClientID { get; set; }

        /// <summary>
        /// Gets or sets the document class.
        /// </summary>
        /// <value>
        /// The document class.
        /// </value>
        [DataMember]
        [XmlElement]
        public string DocumentClass { get; set; }

        /// <summary>
        /// Gets or sets the document subclass.
        /// </summary>
        /// <value>
        /// The document subclass.
        /// </value>
        [DataMember]
        [XmlElement]
        public string DocumentSubClass { get; set; }

        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        /// <value>
        /// The type of the document.
        /// </value>
        [DataMember]
        [XmlElement]
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the files.
        /// </summary>
        /// <value>
        /// The files.
        /// </value>
        [DataMember]
        [XmlIgnore]
        public List<IDocFileInfoDataContract> FileList { get; set; }

        /// <summary>
        /// Gets or sets the execution ID.
        /// </summary>
        /// <value>
        /// The execution ID.
        /// </value>
        [DataMember]
        [XmlElement]
        public Guid TransactionID { get; set; }
        #region IPublishBaseDataContract<IEngFileInfoDataContract> Members

        /// <summary>
        /// Constructor to set the default values.
        /// </summary>
        public PublishToDocDataContract()
        {
            // Defaults used when the caller sets nothing: entity type 2, country "US", tax system
            // "I", and a new transaction id for each instance.
            this.EntityType = 2;
            this.CountryCode = "US";
            this.TaxSystem = "I";
            // The tax year defaults to the year before the current local date, formatted with the
            // invariant culture. A contract built during 2024 gets "2023".
            this.TaxYear = System.DateTime.Now.AddYears(-1).ToString("yyyy", CultureInfo.InvariantCulture);
            this.TransactionID = Guid.NewGuid();
        }
        #endregion

        /// <summary>
        /// Logging text. FileList has no default, so this throws NullReferenceException if the list
        /// was never assigned.
        /// </summary>
        public override string ToString()
        {
            string fileListDetails = string.Empty;

            fileListDetails = "FILES [\n";

            #region FileList
            // Each file entry is followed by ",\n", so the last entry also ends with a trailing
            // comma.
            foreach (IDocFileInfoDataContract docFile in this.FileList)
            {
                fileListDetails = fileListDetails + docFile.ToString() + ",\n";
            } 
            #endregion

            // fileListDetails already opens with "FILES [" and closes here with "]". The return
            // then wraps it in a second pair of brackets.
            fileListDetails += "]";

            return " TransactionID: " + this.TransactionID.ToString() +
                    ",\n EntityType: " + this.EntityType.ToString(CultureInfo.InvariantCulture)+
                    ",\n EntityGuid: " + this.EntityGuid.ToString() +
                    ",\n WorkObjectGuid" + this.WorkObjectGuid.ToString() +
                    ",\n TaxYear: " + this.TaxYear +
                    ",\n CountryCode: " + this.CountryCode +
                    ",\n TaxSystem: " + this.TaxSystem +
                    ",\n ClientID: " + this.ClientID +
                    ",\n DocumentClass: " + this.DocumentClass +
                    ",\n DocumentSubClass: " + this.DocumentSubClass +
                    ",\n DocumentType: " + this.DocumentType +
                    "\n[" + fileListDetails + "]";
        }
    }
}
