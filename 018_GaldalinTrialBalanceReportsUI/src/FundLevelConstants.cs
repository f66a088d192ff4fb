/*
 * Defines five string constants naming fund display levels: all, fund, fund subtype, fund type and
 * multiple.
 */
namespace Galdalin.TrialBalance.Reports.UI
{
    public class FundLevelConstants
    {
        public const string FLT_ALL = "All";
        public const string FLT_FUND = "Fund";
        public const string FLT_FUNDSUBTYPE = "Fund Subtype";
        public const string FLT_FUNDTYPE = "Fund Type";
        public const string FLT_MULTIPLE = "Multiple";
    }
}
