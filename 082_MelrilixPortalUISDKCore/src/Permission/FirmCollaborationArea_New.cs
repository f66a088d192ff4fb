/*
 * Lists firm collaboration area permissions as a data contract enum numbered in the 400 range.
 * Each member is tagged EnumMember, so it serializes by name under this enum's own namespace.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/FirmCollaborationArea_New")]
    internal enum FirmCollaborationArea_New
    {
        

        [EnumMember]
        FileManagement = 400,

        [EnumMember]
        AppendToPDF = 401,

        [EnumMember]
        CheckInOut = 402,

        [EnumMember]
        CancelCheckOut = 403,

        [EnumMember]
        Download = 404,

        [EnumMember]
        Files = 405,

        /// <summary>
        /// Numbering jumps from 405 to 408 and from 408 to 411, then runs one by one from 411 to
        /// 418.
        /// </summary>
        [EnumMember]
        History = 408,

        [EnumMember]
        LockUnlock = 411,
       
        [EnumMember]
        OverwriteDuplicateFiles = 412,
       
        [EnumMember]
        Search = 413,
       
        [EnumMember]
        AdvancedSearch = 414,
       

        [EnumMember]
        SavedSearches = 415,
       
        [EnumMember]
        Properties = 416,
       
        [EnumMember]
        PropertiesRename = 417,
        
        [EnumMember]
        SendAsHyperlink = 418,

    }
}
