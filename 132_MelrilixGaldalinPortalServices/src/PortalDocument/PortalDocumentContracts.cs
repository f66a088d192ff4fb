// Members of the PortalDocument service's data contracts that the portal SDK (082) uses and the tree did not
// hold, in the form of the generated contracts beside them.
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalDocument {

    /// <summary>What a client's last publish chose, offered again on the next publish for that client.</summary>
    public partial class DefaultMetadata {

        [DataMember()]
        public System.Guid ClientGUID { get; set; }

        [DataMember()]
        public long PortalIntID { get; set; }

        [DataMember()]
        public System.Guid FolderTemplateDetailGuid { get; set; }

        /// <summary>"R" read only, "W" read/write.</summary>
        [DataMember()]
        public string PublishMode { get; set; }

        [DataMember()]
        public string Keywords { get; set; }

        [DataMember()]
        public string CreatedBy { get; set; }

        [DataMember()]
        public string LastUpdatedBy { get; set; }
    }

    public partial class UploadInformation {

        /// <summary>The name the uploaded file's content is stored under in the server's upload folder.</summary>
        [DataMember()]
        public string PhysicalFileNameGuid { get; set; }
    }
}
