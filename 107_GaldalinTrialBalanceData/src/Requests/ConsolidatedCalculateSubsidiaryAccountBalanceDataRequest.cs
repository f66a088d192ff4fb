/*
 * Has the same properties and types as the rounding request, yet is a separate type that only
 * holds values.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest
    {
        /// <summary>
        /// Unset properties stay zero, since every property here is a value type.
        /// </summary>
        public long TrialBalanceId { get; set; }

        public short RoundingDigit { get; set; }

        public int AccountId { get; set; }

        public short NumberOfPriorPeriods { get; set; }

        public short ColumnId { get; set; }
    }
}
