/*
 * Carries one write-up journal entry of a trial balance as plain settable properties with no
 * logic, so nothing is checked, defaulted or filled in here.
 */
namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    using System;

    public class WriteUpJournalEntryDataModel
    {
        public long TrialBalanceIntId { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public short WriteUpJournalTypeIntId { get; set; }
        public int JournalEntryIntId { get; set; }
        /// <summary>
        /// Strings such as this one start as null, because no constructor or initializer sets them.
        /// </summary>
        public string JournalEntryCharNo { get; set; }
        public short PeriodTypeIntId { get; set; }
        public short PeriodIntNo { get; set; }
        public int AccountIntId { get; set; }
        public string Description { get; set; }
        public DateTime TransactionDt { get; set; }
        public decimal Amount { get; set; }
        public string WorkpaperReference { get; set; }
        public string Note { get; set; }
        public DateTime LastUpdatedDtTm { get; set; }
    }
}
