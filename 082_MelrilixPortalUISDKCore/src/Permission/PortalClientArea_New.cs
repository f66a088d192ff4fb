/*
 * Lists portal client area permissions as a data contract enum in the 800 range, serialized by
 * member name under its own namespace.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/PortalClientArea_New")]
    internal enum PortalClientArea_New
    {
        [EnumMember]
        FileManagement = 800,

        [EnumMember]
        AppendToPDF = 801,

        [EnumMember]
        CheckInOut = 802,

        [EnumMember]
        CancelCheckOut = 803,

        [EnumMember]
        Download = 804,

        [EnumMember]
        Files = 805,

        /// <summary>
        /// The low digits follow the collaboration enums, as with Download at 404, 704 and 804,
        /// including the same jumps after Files and History.
        /// </summary>
        [EnumMember]
        History = 808,

        [EnumMember]
        LockUnlock = 811,

        [EnumMember]
        OverwriteDuplicateFiles = 812,

        [EnumMember]
        Search = 813,

        [EnumMember]
        AdvancedSearch = 814,

        [EnumMember]
        SavedSearches = 815,

        [EnumMember]
        Properties = 816,

        [EnumMember]
        PropertiesRename = 817,

        [EnumMember]
        RecycleBin = 818,

        /// <summary>
        /// Recycle bin entries sit inline here from 818 to 822, with 819 and 820 unassigned.
        /// Numbering then continues through 825.
        /// </summary>
        [EnumMember]
        RecycleBinRestore = 821,

        [EnumMember]
        RecycleBinPermanentlyDeleteFiles = 822,

        [EnumMember]
        CopyToSharedArea = 823,

        [EnumMember]
        SendAsHyperlink = 824,

        [EnumMember]
        Folders = 825
    }
}
