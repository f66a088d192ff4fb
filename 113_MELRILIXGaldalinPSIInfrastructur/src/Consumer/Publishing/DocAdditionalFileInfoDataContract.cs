/*
 * Extends the published file description with a free-text Description, registered under the
 * publishing namespace for XML and data contract serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Publishing
{
    [Serializable]
    [XmlRootAttribute(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/", IsNullable = false)]
    [DataContract(Namespace = "http://www.melrilix.com/galdalin.net/psi/publishing/", Name = "DocAdditionalFileInfoDataContract")]
    public class DocAdditionalFileInfoDataContract : DocFileInfoDataContract, IDocAdditionalFileInfoDataContract
    {
        public DocAdditionalFileInfoDataContract()
        {
            AllowOverwrite = true;
        }

        /// <summary>
        /// Written as an element by XmlSerializer and as a member by the data contract serializer.
        /// </summary>
        [XmlElement]
        [DataMember]
        public String Description { get; set; }
    }
}
