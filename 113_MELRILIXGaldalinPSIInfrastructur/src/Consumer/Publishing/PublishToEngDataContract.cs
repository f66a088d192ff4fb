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
    /// This class is Datacontract of Publish To Engagement Data
    /// </summary>
    [Serializable]
    [DataContract(Name = "PublishToEngDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    [KnownType(typeof(EngFileInfoDataContract))]
    public class PublishToEngDataContract : IPublishToEngDataContract
    {
        #region Properties
        /// <summary>
        /// Name of the application
        /// </summary>
        [DataMember]
        [XmlElement]
        public string ApplicationName { get; set; }


        /// <summary>
        ///  Name of the user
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
        /// Collection of Eng FileInfo DataContracts
        /// </summary>
        [DataMember]
        [XmlElement]
        public List<IEngFileInfoDataContract> FileList { get; set; }

        /// <summary>
        /// Publish Execution ID
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid TransactionID { get; set; }

        /// <summary>
        /// True if the batch got published successfully
        /// </summary>
        [DataMember]
        [XmlElement]
        public bool IsBatchSuccessful { get; set; }
        #endregion

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Logging text for an engagement publish batch. The password is masked with '*' so it
            // never appears in the log.
            string fileListDetails = string.Empty;

            fileListDetails = "FILES [\n";

            #region FileList
            // Throws NullReferenceException when FileList was never assigned, since nothing here
            // gives it a default.
            foreach (IEngFileInfoDataContract engFile in this.FileList)
            {
                fileListDetails = fileListDetails + engFile.ToString() + "\n";
            } 
            #endregion

            fileListDetails += "]";

            // Mask is called on Password directly, so the outcome for a null password depends on
            // how Mask handles a null receiver.
            return " TransactionID: " + this.TransactionID.ToString() +
                    "\n ApplicationName: " + this.ApplicationName +
                    "\n UserName: " + this.UserName +
                    "\n Password: " + this.Password.Mask('*') +
                    "\n" + fileListDetails +
                    " IsBatchSuccessful" + this.IsBatchSuccessful.ToString() + "\n";
        }
    }
}
