/*
 * Flat set of identifiers and settings for one subsidiary: a long trial balance id, short column,
 * level, count, sequence and rounding fields, an int grouping list id and a workpaper guid, all
 * unvalidated.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedSubsidiaryDeleteDataRequest
    {
        public long TrialBalanceIntId { get; set; }
        public short ConsolidatedColumnId { get; set; }
        public short ConsolidationLevel { get; set; }
        public short NumberOfPriorPeriodsToImport { get; set; }
        public short Sequence { get; set; }
        public short RoundToNearestDigit { get; set; }
        public short SubsidiaryColumnId { get; set; }
        public AlternateWorkpaperGuid SubsidiaryDocGuid { get; set; }
        public int SubsidiaryGroupingListIntId { get; set; }
        /// <summary>
        /// The flag is a string rather than a bool, and nothing here limits its values.
        /// </summary>
        public string UseNameInThisTrialBalanceFlg { get; set; }
    }
}
