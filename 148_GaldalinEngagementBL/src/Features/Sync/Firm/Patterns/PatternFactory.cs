/*
 * Supplies the preserve and subset patterns used when syncing firm tables. For "Firm",
 * "FirmAddress" and "FirmPhone", each pattern is tied to the given file room GUID. Every other
 * table name falls through to the inherited factory, which receives only the table name and not
 * the GUID.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Patterns;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Firm.Patterns
{
    public class PatternFactory : Galdalin.Engagement.BL.Features.Sync.Patterns.PatternFactory, IPatternFactory
    {
        public IPreservePattern CreatePreservePattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            switch (tableName)
            {
                case "Firm":
                case "FirmAddress":
                case "FirmPhone":
                    // All three firm tables share the same preserve key, so a caller that asks
                    // once per side gets a pattern keyed to that side's own file room.
                    return new PreservePatternGuid("lfrGuid", fileRoomGuid);
                default:
                    return base.CreatePreservePattern(tableName);
            }
        }

        public ISubsetPattern CreateSubsetPattern(string tableName, FileRoomGuid fileRoomGuid)
        {
            switch (tableName)
            {
                case "Firm":
                case "FirmAddress":
                case "FirmPhone":
                    var subsetPattern = new SubsetPattern();
                    // Limits the subset to rows whose lfrguid column equals the file room GUID.
                    subsetPattern.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);
                    return subsetPattern;
                default:
                    return base.CreateSubsetPattern(tableName);
            }
        }
    }

    
}
