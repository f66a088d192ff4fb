/*
 * Declares a factory that builds identifier, comparison, preserve and subset patterns, each for
 * the single table named by the caller.
 */
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.Engagement.BL.Features.Sync.Patterns
{
    public interface IPatternFactory
    {
        IIdentifierPattern CreateIdentifierPattern(string tableName);
        IComparisonPattern CreateComparisonPattern(string tableName);
        IPreservePattern CreatePreservePattern(string tableName);
        ISubsetPattern CreateSubsetPattern(string tableName);
    }
}
