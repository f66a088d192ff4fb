/*
 * Describes one file sent for publishing and its result: an id, name, path, an overwrite flag that
 * starts true, a success flag and an optional ErrorInfo. ToString turns these into labelled lines,
 * ending with either the error details or a no-error marker.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    [Serializable]
    [XmlRootAttribute(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/", Name = "DocFileInfoDataContract")]
    public class DocFileInfoDataContract : IDocFileInfoDataContract 
    {
        public DocFileInfoDataContract()
        {
            // The data contract serializer does not run constructors when deserializing, so there
            // AllowOverwrite stays false unless the payload sets it, while XmlSerializer keeps
            // this default.
            AllowOverwrite = true;
        }

        [XmlElement]
        [DataMember]
        public Guid Id { get; set; }

        [XmlElement]
        [DataMember]
        public string FileName { get; set; }

        [XmlElement]
        [DataMember]
        public string FilePath { get; set; }

        [XmlElement]
        [DataMember]
        public bool AllowOverwrite { get; set; }

        [XmlElement]
        [DataMember]
        public bool IsPublishSuccessful { get; set; }

        /// <summary>
        /// Null means no error was recorded, and ToString checks this to choose its last line.
        /// </summary>
        [XmlElement]
        [DataMember]
        public ErrorInfo? ErrorInfo { get; set; }

        //The ToString method has been overriden to format the Datacontract values
        public override string ToString()
        {
            string error = string.Empty;
            if (ErrorInfo != null)
            {
                // For code 5 and description "Not found" this gives ERROR, a line break, then
                // "[Error Code : 5", a tab and " Error Desc : Not found]".
                error = "ERROR\n[Error Code : " + ErrorInfo.Value.ErrorCode + "\t Error Desc : " + ErrorInfo.Value.ErrorDescription + "]";
            }
            else
            {
                error = "<No Error>";
            }
            return " Id: " + this.Id.ToString() +
                "\n FileName: " + this.FileName +
                "\n FilePath" + this.FilePath +
                "\n AllowOverwrite: " + this.AllowOverwrite.ToString() +
                "\n IsPublishSuccessful: " + this.IsPublishSuccessful.ToString() +
                "\n" + error;
        }
    }
}
