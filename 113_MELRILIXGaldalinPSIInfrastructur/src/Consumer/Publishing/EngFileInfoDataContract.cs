using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    /// <summary>
    /// DataContract for File Info.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EngFileInfoDataContract", Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/")]
    public class EngFileInfoDataContract : IEngFileInfoDataContract
    {
        /// <summary>
        /// Constructor to set the default values.
        /// </summary>
        public EngFileInfoDataContract()
        {
            // Default is true, so a caller that never sets this flag lets an existing file be
            // replaced. Only constructor calls apply it; a serializer that skips constructors
            // leaves whatever the payload carries.
            this.AllowOverwrite = true;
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
        /// Nullable so "no error" can be told apart from an error value; ToString checks HasValue
        /// through the null comparison before reading Value.
        /// </summary>
        [DataMember]
        [XmlElement]
        public ErrorInfo? ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Document Name.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string DocumentName
        {
            get;
            set;
        }

        /// <summary>
        /// Workpaper Document
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid WorkPaperGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the document in a Workpaper.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string WorkPaperIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the Workpaper.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string WorkPaperName
        {
            get;
            set;
        }

        /// <summary>
        /// Binder Document Guid.
        /// </summary>
        [DataMember]
        [XmlElement]
        public Guid BinderGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the Binder.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string BinderIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Binder Name.
        /// </summary>
        [DataMember]
        [XmlElement]
        public string BinderName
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
        /// ToString
        /// </summary>
        public override string ToString()
        {
            string errorDetails = string.Empty;

            // Comparing the nullable struct to null tests HasValue, so reading Value below cannot
            // throw here.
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

            // Builds multi-line log text with one field per line and the error block last. The
            // FilePath label has no colon, so log parsers must not rely on a "Label: " pattern for
            // that field.
            return " FileName: " + this.FileName +
                    "\n FilePath" + this.FilePath +
                    "\n IsPublishSuccessful: " + this.IsPublishSuccessful.ToString() +
                    "\n Document Name: " + this.DocumentName +
                    "\n Workpaper Guid: " + this.WorkPaperGuid +
                    "\n Workpaper Index: " + this.WorkPaperIndex +
                    "\n Workpaper Name: " + this.WorkPaperName +
                    "\n Binder Guid: " + this.BinderGuid +
                    "\n Binder Index: " + this.BinderIndex +
                    "\n Binder Name: " + this.BinderName +
                    "\n AllowOverwrite: " + this.AllowOverwrite.ToString() +
                    "\n" + errorDetails;
        }
    }
}
