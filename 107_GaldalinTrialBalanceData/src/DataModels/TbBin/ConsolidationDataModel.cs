/*
 * Holds one link between a subsidiary workpaper's column and grouping list and a consolidated
 * column of a trial balance. It also carries the level, sequence, rounding, prior-period count and
 * name-use settings for that link.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class ConsolidationDataModel
    {
        public long TrialBalanceIntId { get; set; }
        public AlternateWorkpaperGuid SubsidiaryDocGuid { get; set; } // Guid of subsidiary WP
        public short SubsidiaryColumnId { get; set; }
        public long SubsidiaryGroupingListIntId { get; set; }
        public short ConsolidatedColumnId { get; set; }
        public short ConsolidationLevel { get; set; }
        /// <summary>
        /// This flag is a string rather than a bool, and nothing here checks its value.
        /// </summary>
        public string UseNameInThisTrialBalanceFlg { get; set; }
        public short NumberOfPriorPeriodsToImport { get; set; }
        public short Sequence { get; set; }
        public short RoundToNearestDigit { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Abbreviation { get; set; }
    }
}
