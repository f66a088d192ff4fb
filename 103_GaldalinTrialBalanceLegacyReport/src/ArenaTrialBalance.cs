// ArenaTrialBalance.BalanceColumnType: the column definition types (Columns.Type, read as TBSearchResult.Type) that
// 103's unclassified subgroup report names; declared nowhere in the tree. The numbers are those its sibling reports
// test for the same branches (LegacyClassifiedSubgroupReport.FormatColumn: 5 lookup code shown "General", 1/2/3/6
// right-aligned with 3 given the accounting format, 4 a formula column checked for PDIFF). Which of 1, 2 and 6 is
// Difference, TotDifference or PDifference the tree does not say: taken in the order named.
namespace Galdalin.TrialBalance.DataInterface
{
    public static class ArenaTrialBalance
    {
        public static class BalanceColumnType
        {
            public const int Difference = 1;
            public const int TotDifference = 2;
            public const int StatDifference = 3;
            public const int Formula = 4;
            public const int Numeric = 5;
            public const int PDifference = 6;
        }
    }
}
