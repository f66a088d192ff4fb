/*
 * Numbers recycle bin permissions in the 300 range as a data contract enum serialized by member
 * name.
 */
using System.Runtime.Serialization;

namespace Melrilix.Portal.UI.SDKCore.Permission
{
    [DataContract(Namespace = @"http://Galdalin.Net/Portal/FirmRecycleBin")]
    internal enum FirmRecycleBin
    {
        

        [EnumMember]
        RecycleBin = 300,

        [EnumMember]
        Restore = 303,

        [EnumMember]
        PermanentlyDeleteFiles = 304,
    }
}
