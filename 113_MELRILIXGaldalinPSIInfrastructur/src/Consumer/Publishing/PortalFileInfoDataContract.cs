using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// Dataccontract for PDF version of the transformed documac container file
    /// </summary>
    [Serializable]
    [DataContract(Name = "PortalFileInfoDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    public class PortalFileInfoDataContract :IPortalFileInfoDataContract
    {
        /// <summary>
        /// Constructor to set the default values.
        /// </summary>
        public PortalFileInfoDataContract()
        {
            // Default is true, so a caller that never sets this flag lets an existing portal
            // document be replaced.
            this.AllowOverwrite = true;
        }

        #region Properties
        /// <summary>
        /// The unique reference to the document in the portal.
        /// If specified, will replace document which matches the specified Id.
        /// If does not match, will create a new document record and publish to client portal.
        /// If not specified, will create a new document record and publish to client portal.
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Property that holds the File Name
        /// </summary>
        [DataMember]
        [XmlElement]
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Property that holds the File Path.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that says whether to Overwrite an existing file. Default is TRUE.
        /// </summary>
        [DataMember]
        [XmlElement]
        public bool AllowOverwrite
        {
            get;
            set;
        }

        /// <summary>
        /// TRUE if the File is published Successfully, else FALSE
        /// </summary>
        [DataMember]
        [XmlElement]
        public bool IsPublishSuccessful
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable so a missing error is distinct from a default ErrorInfo; ToString reads Value
        /// only after the null check.
        /// </summary>
        [DataMember]
        [XmlElement]
        public ErrorInfo? ErrorInfo
        {
            get;
            set;
        }
 
        #endregion

        public override string ToString()
        {
            string errorDetails = string.Empty;

            // The null comparison on a nullable struct tests HasValue, so Value is read only when
            // an error was set.
            if (this.ErrorInfo != null)
            {
                errorDetails = "ERROR\n" +
                                              "[Error Code : " + this.ErrorInfo.Value.ErrorCode
                                              + "\t Error Desc : " + this.ErrorInfo.Value.ErrorDescription + "]";
            }
            else
            {
                errorDetails = "<No Error>";
            }

            // Id prints as the all-zero Guid when it was never set, and the FilePath label has no
            // colon.
            return " Id: " + this.Id.ToString() +
                    "\n FileName: " + this.FileName +
                    "\n FilePath" + this.FilePath +
                    "\n AllowOverwrite: " + this.AllowOverwrite.ToString() +
                    "\n IsPublishSuccessful: " + this.IsPublishSuccessful.ToString() +
                    "\n" + errorDetails;
        }
    }
}
