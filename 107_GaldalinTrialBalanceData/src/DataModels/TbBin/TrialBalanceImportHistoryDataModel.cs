/*
 * Plain property bag describing one import into a trial balance: its source, when it happened, a
 * description and a backup file path.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Trial Balance Import History Data Model
    /// </summary>
    public class TrialBalanceImportHistoryDataModel
    {
        public long TrialBalanceIntId { get; set; }

        public int ImportIntId { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// This is separate from LastUpdatedDtTm, and nothing here sets either one, so callers fill
        /// both.
        /// </summary>
        public DateTime ImportedDtTm { get; set; }

        public string Description { get; set; }

        public string BackUpFilePath { get; set; }

        public System.DateTime LastUpdatedDtTm { get; set; }
    }
}
