// More column definition types (Columns.Type, read as TBSearchResult.Type) that 103's reports compare under
// ColumnType; numbered nowhere in the tree. Taken from what the reports do with the codes: 2 and 6 are the generic
// and the trial balance (account balance) column ("iX.Type == 2 || iX.Type == 6 // generic column or trial balance
// column"), 3 is formatted as currency (Dollar), 1 as a difference (as in ArenaTrialBalance.cs). Ratio and
// LegacyColumn are not told: 8 and 9, past ForcedBalanceColumn's 7.
namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class ColumnType
    {
        public const int Difference = 1;
        public const int Number = 2;
        public const int Dollar = 3;
        public const int AccountBalance = 6;
        public const int Ratio = 8;
        public const int LegacyColumn = 9;
    }
}
