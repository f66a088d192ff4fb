/*
 * Holds ids and decimal amounts for one trial balance account and period as mutable
 * auto-properties with no logic or validation; unset members keep their defaults, 0 or
 * DateTime.MinValue.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class ClientBalanceDataModel
    {
        public Int64 TrialBalanceIntId { get; set; }
        public Int16 PeriodTypeIntId
        {
            get;
            set;
        }
        public Int16 PeriodIntNo
        {
            get;
            set;
        }
        public Int32 AccountIntId
        {
            get;
            set;
        }
        /// <summary>
        /// Each decimal amount is set independently; nothing here derives one from another.
        /// </summary>
        public decimal BeginningBalance
        {
            get;
            set;
        }
        public decimal YearToDateBeginningBalance
        {
            get;
            set;
        }
        public decimal ClientJournalEntries
        {
            get;
            set;
        }
        public decimal UnadjustedYearToDateBalance
        {
            get;
            set;
        }
        public DateTime LastUpdatedDtTm
        {
            get;
            set;
        }
    }


}
