/*
 * Extends the document publishing contract with a Metadata object, serialized under a different
 * namespace and XML root, and sets the base defaults again in its own constructor. Its ToString
 * override builds the same log layout as the base, with the file list rendered through each
 * entry's own ToString.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// An extension of the IPublishToDocDataContract which adds a Metadata
    /// dictionary
    /// </summary>
    [Serializable]
    [DataContract(Name = "PublishToDocLinkExDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/")]
    [XmlRoot(Namespace = "http://www.melrilix.com/galdalin.net/psi/", IsNullable = true)]
    [KnownType(typeof(DocFileInfoDataContract))]
    public class PublishToDocLinkExDataContract : PublishToDocDataContract, IPublishToDocLinkExDataContract
    {
        #region Properties

        /// <summary>
        /// The Additional Metadata to be sent to sendDocument
        /// </summary>
        [DataMember]
        [XmlElement]
        public MetadataBaseDataContract Metadata { get; set; }
        #endregion

        /// <summary>
        /// Constructor to set the default values.
        /// </summary>
        public PublishToDocLinkExDataContract() 
        {
            // The base constructor has already run and set these same defaults, so these
            // assignments leave EntityType, CountryCode, TaxSystem and TaxYear with the same
            // values.
            this.EntityType = 2;
            this.CountryCode = "US";
            this.TaxSystem = "I";
            // The year before the current local year, as four invariant digits; run during year N
            // it yields N-1.
            this.TaxYear = System.DateTime.Now.AddYears(-1).ToString("yyyy", CultureInfo.InvariantCulture);
            // Replaces the Guid the base constructor generated with another fresh one, so each
            // instance still gets its own transaction ID.
            this.TransactionID = Guid.NewGuid();
        }
        
        /// <summary>
        /// ToString
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString")]
        public override string ToString()
        {
            string fileListDetails = string.Empty;

            fileListDetails = "FILES [\n";

            #region FileList
            // Neither constructor initializes FileList, so it must be set before logging; a null
            // list makes the foreach throw.
            foreach (IDocFileInfoDataContract docFile in this.FileList)
            {
                fileListDetails = fileListDetails + docFile.ToString() + ",\n";
            } 
            #endregion

            fileListDetails += "]";

            // EntityType is formatted with the current culture, which the SuppressMessage
            // attribute allows, and null string properties appear as empty text; with files A and
            // B the tail reads "\n[FILES [\nA,\nB,\n]]".
            return " TransactionID: " + this.TransactionID.ToString() +
                    ",\n EntityType: " + this.EntityType.ToString() + 
                    ",\n EntityGuid: " + this.EntityGuid.ToString() +
                    ",\n WorkobjectGuid" + this.WorkObjectGuid.ToString() +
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
