/*
 * Carries the write-up journal settings of a trial balance as plain settable properties, with no
 * logic or checks.
 */
namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    using System;

    public class WriteUpJournalSettingDataModel
    {
        public long TrialBalanceIntId { get; set; }
        public short WriteUpJournalEntryTypeIntId { get; set; }
        public short DateTypeIntId { get; set; }
        /// <summary>
        /// If it is never set, this holds DateTime.MinValue, the default for DateTime.
        /// </summary>
        public DateTime TranDtTm { get; set; }
        public short ReferenceNo { get; set; }
        public short AccountNoDescription { get; set; }
        public DateTime LastUpdatedDtTm { get; set; }
    }
}
