/*
 * Per-workpaper tally of the changes each side lacks, plus the resulting file and other transfer
 * flags.
 */
namespace Galdalin.Engagement.BL.Features.Sync.Binder.Patterns
{
    class ComparisonPatternDocResult
    {
        public int SourceChangeCountNotInDestination { get; set; }
        public int DestinationChangeCountNotInSource { get; set; }
        public bool FileTransferNeeded { get; set; }
        public bool OtherTransferNeeded { get; set; }
    }
}
