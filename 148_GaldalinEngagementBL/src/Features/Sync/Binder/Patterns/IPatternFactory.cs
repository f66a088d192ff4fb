/*
 * Extends the shared sync pattern factory for binder sync with settable local and remote bin data
 * access layers, and with creators of preserve and subset patterns for a table in a file room.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    public interface IPatternFactory : Sync.Patterns.IPatternFactory
    {
        IWmBinDataAccessLayer LocalBinDataAccessLayer { get; set; }
        IWmBinDataAccessLayer RemoteBinDataAccessLayer { get; set; }
        IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid);
        ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid);
        /// <summary>
        /// This overload also takes a WorkpaperGuid, for a subset pattern tied to one workpaper.
        /// </summary>
        ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid, WorkpaperGuid workpaperGuid);
    }
}
