/*
 * Metadata publish request naming a file by GUID and path, with an integer MethodID.
 */
#region Namespaces

using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Common;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishMetaDataDataContract
    {
        Guid FileGuid { get; set; }
        string FilePath { get; set; }
        int MethodID { get; set; } 
    }
}
