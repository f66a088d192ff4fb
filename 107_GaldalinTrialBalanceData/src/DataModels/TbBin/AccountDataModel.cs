/*
 * Holds one account row belonging to a trial balance, as stored in the database, with its flags
 * kept as strings and a last-update timestamp. It has no behaviour of its own. Four nullable ids
 * are marked obsolete, so any code that still reads or writes them gets a warning.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class AccountDataModel
    {
        public long TrialBalanceIntId { get; set; }
        public int AccountIntId { get; set; }
        public string AccountCharNo { get; set; }
        public string Description { get; set; }
        [Obsolete("Exists in database but is not used")]public int? AccountClassIntId { get; set; }
        [Obsolete("Exists in database but is not used")]public int? RatioClassIntId { get; set; }
        [Obsolete("Exists in database but is not used")]public int? DivisionIntId { get; set; }
        [Obsolete("Exists in database but is not used")]public int? ForeignExchangeRateTypeIntId { get; set; }
        /// <summary>
        /// These flags are strings rather than booleans, so any check on them has to compare
        /// against the stored text.
        /// </summary>
        public string IsRoundingAccount { get; set; }
        public string AllowDeleteFlg { get; set; }
        public string CurrencySymbol { get; set; }
        public string SignFlg { get; set; }
        public string FlipDisplayFlg { get; set; }
        public string InactiveFlg { get; set; }
        public string IsRetainedEarningAccountFlg { get; set; }
        public DateTime LastUpdatedDtTm { get; set; }
        public int? FundIntId { get; set; }
    }
}
