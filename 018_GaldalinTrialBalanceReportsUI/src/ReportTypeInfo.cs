// The type numbers that 018's report setup reads and writes; their source is not in the tree.
//  - BalanceTypeInfo.BalanceType: the balance type ids of a view's columns; 101 (variance) and 102 (the workpaper
//    reference that points at a figure column) are the ids FormatColumnsControl and 007's ReportColumn test.
//  - SummaryTypeInfo.SummaryType: GroupsInfo.SummaryType values (1 groups, 2 subgroups, 3 detail); NameCode, the
//    name-and-code layout of a trial balance view, is numbered nowhere: 4 collides with none of them.
//  - SummaryType: the JE report's summary kind; NotForSummary (one workpaper per entry type) is numbered nowhere: 0.
//  - FundsInfo.DisplayFundsType: FundsInfo.DisplayFunds values (1 rows, 2 columns); AllFunds, the all-funds layout
//    of a trial balance view, is numbered nowhere: 3 collides with neither.
//  - TrialBalanceType (JEReportMain): 117's Galdalin.TrialBalance.Infrastructure.Enums.TrialBalanceType, which
//    names Regular, Writeup and Consolidated.
global using TrialBalanceType = Galdalin.TrialBalance.Infrastructure.Enums.TrialBalanceType;

namespace Galdalin.TrialBalance.Reports.UI
{
    public static class BalanceTypeInfo
    {
        public enum BalanceType
        {
            Variance = 101,
            Figure = 102
        }
    }

    public static class SummaryTypeInfo
    {
        public static class SummaryType
        {
            public const int NameCode = 4;
        }
    }

    public enum SummaryType
    {
        NotForSummary = 0
    }

    public partial class FundsInfo
    {
        public static class DisplayFundsType
        {
            public const int AllFunds = 3;
        }
    }
}
