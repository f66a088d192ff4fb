/*
 * Lists portal collaboration area permissions as a data contract enum in the 700 range, serialized
 * by member name.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/PortalCollaborationArea_New")]
    internal enum PortalCollaborationArea_New
    {
        


        [EnumMember]
        FileManagement = 700,

        [EnumMember]
        AppendToPDF = 701,

        [EnumMember]
        CheckInOut = 702,

        [EnumMember]
        CancelCheckOut = 703,

        [EnumMember]
        Download = 704,

        [EnumMember]
        Files = 705,

        [EnumMember]
        History = 708,

        [EnumMember]
        LockUnlock = 711,
       
        [EnumMember]
        OverwriteDuplicateFiles = 712,
       
        [EnumMember]
        Search = 713,
       
        [EnumMember]
        AdvancedSearch = 714,
       
        [EnumMember]
        SavedSearches = 715,
       
       
        [EnumMember]
        Properties = 716,
       
        /// <summary>
        /// This member is named Rename where the firm and client enums use PropertiesRename.
        /// Because the EnumMember name is what serializes, mapping between these enums by name will
        /// not pair them.
        /// </summary>
        [EnumMember]
        Rename = 717,
       
        [EnumMember]
        SendAsHyperlink = 718,

        /// <summary>
        /// RequestForDelete at 719 has no counterpart in the other area enums here.
        /// </summary>
        [EnumMember]
        RequestForDelete = 719,

    }
}
