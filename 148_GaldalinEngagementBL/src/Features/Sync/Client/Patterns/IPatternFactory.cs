/*
 * Extends the shared sync pattern factory for client sync with a subset pattern for a table, keyed
 * by ClientGuid instead of a file room.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Client.Patterns
{
    public interface IPatternFactory : Sync.Patterns.IPatternFactory
    {
        ISubsetPattern CreateSubsetPattern(string tableName, ClientGuid clientGuid);
    }
}
