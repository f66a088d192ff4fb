/*
 * Extends the shared sync pattern factory for firm sync with preserve and subset patterns for a
 * table in a file room, without the binder factory's data access layers or workpaper overload.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Firm.Patterns
{
    public interface IPatternFactory : Sync.Patterns.IPatternFactory
    {
        IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid);
        ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid);
    }
}
