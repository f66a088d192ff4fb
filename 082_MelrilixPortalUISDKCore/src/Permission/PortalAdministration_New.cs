/*
 * Numbers portal administration permissions in the 500 range as a data contract enum serialized by
 * member name. Values jump from 502 to 517.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/PortalAdministration_New")]
    internal enum PortalAdministration_New
    {
        

        [EnumMember]
        PortalManagement = 500,

        [EnumMember]
        PortalUserManagement = 501,

        [EnumMember]
        SecurityGroupManagement = 502,

        
        [EnumMember]
        Annoucements = 517,

        [EnumMember]
        SecurityGroupAssignments = 518,

    }
}
