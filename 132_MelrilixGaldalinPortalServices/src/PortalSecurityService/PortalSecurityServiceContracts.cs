// Members of the PortalSecurityService's data contracts that the portal SDK (082) uses and the tree did not hold,
// in the form of the generated contracts beside them.
using System.Runtime.Serialization;

namespace Melrilix.Galdalin.Portal.Services.PortalSecurityService {

    public partial class UserSecurityGroup {

        [DataMember()]
        public long UserSecurityGroupIntID { get; set; }

        /// <summary>The portal the group is given for; none for a firm-wide group.</summary>
        [DataMember()]
        public long? PortalIntID { get; set; }

        [DataMember()]
        public long SecurityGroupIntID { get; set; }
    }
}
