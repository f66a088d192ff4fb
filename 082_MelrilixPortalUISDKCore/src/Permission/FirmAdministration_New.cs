/*
 * Numbers firm administration permission areas as a data contract enum whose explicit values, from
 * 100 to 126, are part of the contract.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    /// <summary>
    /// The namespace and each EnumMember name form the serialized contract, since enum members are
    /// written by name.
    /// </summary>
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/FirmAdministration_New")]
    internal enum FirmAdministration_New
    {
        

        [EnumMember]
        FirmManagement = 100,

        [EnumMember]
        AccountManagement = 101,

        [EnumMember]
        StorageDetails = 102,

        /// <summary>
        /// Values jump from 102 to 105 here and from 110 to 125 below.
        /// </summary>
        [EnumMember]
        LicensingDetails = 105,

        [EnumMember]
        FirmUserManagement = 106,

        [EnumMember]
        PortalManagement = 107,

        [EnumMember]
        FolderTemplates = 108,

        [EnumMember]
        EmailNotifications = 109,

        [EnumMember]
        SecurityGroupManagement = 110,

        [EnumMember]
        Annoucements = 125,

        [EnumMember]
        SecurityGroupAssignments = 126,
    }
}
