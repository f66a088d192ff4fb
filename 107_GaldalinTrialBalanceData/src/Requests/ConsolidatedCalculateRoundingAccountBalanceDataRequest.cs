/*
 * Plain property bag grouping trial balance, account and column identifiers with rounding and
 * prior-period settings.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedCalculateRoundingAccountBalanceDataRequest
    {
        public long TrialBalanceId { get; set; }

        /// <summary>
        /// Declared as short, so values above 32767 cannot be stored.
        /// </summary>
        public short RoundingDigit { get; set; }

        public int AccountId { get; set; }

        public short NumberOfPriorPeriods { get; set; }

        public short ColumnId { get; set; }
    }
}
