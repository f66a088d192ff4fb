/*
 * Holds one account's balances for one trial balance period, with a decimal for each balance stage
 * and a last-updated time. Only values are stored; no stage is derived from another here.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class CommonBalanceDataModel
    {
        public long TrialBalanceIntId { get; set; }
        public short PeriodTypeIntId { get; set; }
        public short PeriodIntNo { get; set; }
        public int AccountIntId { get; set; }
        public decimal UnadjustedBalance { get; set; }
        public decimal AdjustingJournalEntries { get; set; }
        public decimal AdjustedBalance { get; set; }
        public decimal ReclassifyingJournalEntries { get; set; }
        public decimal FinalBalance { get; set; }
        public decimal FederalTaxJournalEntries { get; set; }
        public decimal FederalTaxBalance { get; set; }
        public DateTime LastUpdatedDtTm { get; set; }
    }
}
