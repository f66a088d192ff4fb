/*
 * Carries a portal publishing request: client and work object guids, user credentials, the portal
 * file entries and a transaction ID. No constructor is declared, so the guids stay Guid.Empty and
 * FileList stays null until a caller sets them. ToString turns the request into multi-line log
 * text, passing the password through the Mask extension with '*' and appending each file's own
 * ToString.
 */
using System;
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Helper;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// This class is Datacontract of Publish To Portal Data
    /// </summary>
    [Serializable]
    [DataContract(Name = "PublishToPortalDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    [KnownType(typeof(PortalFileInfoDataContract))]
    public class PublishToPortalDataContract : IPublishToPortalDataContract
    {
        #region Properties
        /// <summary>
        /// Client guid.
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid ClientGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Workobject guid.
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid WorkObjectGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the user
        /// </summary>
        [DataMember]
        [XmlElement]
        public string UserName { get; set; }

        /// <summary>
        /// Password of the user
        /// </summary>
        [DataMember]
        [XmlElement]
        public string Password { get; set; }

        /// <summary>
        /// Collection of Portal FileInfo DataContracts
        /// </summary>
        [DataMember]
        [XmlElement]
        public List<IPortalFileInfoDataContract> FileList { get; set; }

        /// <summary>
        /// Publish Execution ID
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid TransactionID { get; set; }
        #endregion

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            string fileListDetails = string.Empty;

            // Each file line is appended without a comma, and the closing bracket is added once
            // after the loop.
            fileListDetails = "FILES [\n";

            #region FileList
            // The foreach variable is typed IDocFileInfoDataContract, so each element is cast to
            // that interface before its ToString is called; FileList must be non-null here.
            foreach (IDocFileInfoDataContract engFile in this.FileList)
            {
                fileListDetails = fileListDetails + engFile.ToString() + "\n";
            } 
            #endregion

            fileListDetails += "]";

            // With files A and B the result ends "\n FILES [\nA\nB\n]"; ClientGuid is concatenated
            // directly, which gives the same text as its ToString().
            return " TransactionID: " + this.TransactionID.ToString() +
                    "\n ClientGuid: " + this.ClientGuid +
                    "\n WorkObjectGuid" + this.WorkObjectGuid.ToString() +
                    "\n UserName: " + this.UserName +
                    "\n Password: " + this.Password.Mask('*') +
                    "\n" + fileListDetails;
        }
    }
}
