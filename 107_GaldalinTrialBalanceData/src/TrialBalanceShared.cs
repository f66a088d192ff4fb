// TrialBalanceShared.RoundingDigit, read by ConsolidationDataQueries; declared nowhere. Its callers (019's
// ConsolidatedRoundingAccountProcessRequestHandler) fill RoundingDigit from ConsolidationRoundingOptions
// (None, One, Ten, Hundred, Thousand = 0..4), so the members take the same 0..4 in that order.
namespace Galdalin.TrialBalance.Data
{
    public static class TrialBalanceShared
    {
        public enum RoundingDigit : short
        {
            Digits1,
            Digits100,
            Digits10000,
            Digits1000000,
            Digits100000000
        }
    }
}
