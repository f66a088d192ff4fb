// Members of the PortalAdmin service's data contracts that the portal SDK (082) uses and the tree did not hold,
// in the form of the generated contracts beside them.
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {

    public partial class CollaborationFolderTemplate {

        [DataMember()]
        public long FirmIntID { get; set; }

        [DataMember()]
        public CollaborationFolderTemplateDetailList collaborationFolderTemplateDetails { get; set; }
    }

    public partial class UserAndFirmInformation {

        [DataMember()]
        public long UserIntID { get; set; }

        [DataMember()]
        public System.Guid UserGuid { get; set; }

        [DataMember()]
        public string UserID { get; set; }

        [DataMember()]
        public string FirstName { get; set; }

        [DataMember()]
        public long FirmIntID { get; set; }

        [DataMember()]
        public System.Guid FirmGuid { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CollaborationFolderTemplateDetailList", Namespace="http://Galdalin.Net/Portal/BaseList", ItemName="CollaborationFolderTemplateDetail")]
    public class CollaborationFolderTemplateDetailList : System.Collections.Generic.List<CollaborationFolderTemplateDetail> {
    }
}
