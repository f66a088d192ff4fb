// The column definition types (Columns.Type) that LegacyClassifiedDetailReport names as
// TrialBalance.TrialBalanceEntity.RecordColumnType and TBColumnType; declared nowhere in the tree. Numbered as the
// sibling reports compare the same types in the same steps: 2 the balance (period) column, 3 the journal entry column
// (its header entries come from SetHeaderCollectionForJE), 6 the calculated (prior period) column
// (LegacyUnclassifiedSummaryReport's header and formula collections; "iX.Type == 2 || iX.Type == 6").
namespace Galdalin.TrialBalance
{
    public static class TrialBalanceEntity
    {
        public enum RecordColumnType
        {
            ClientDefinedBalances = 2,
            UnicornDifferenceColumn = 3,
            ClientCalculatedBalances = 6
        }
    }
}

namespace Galdalin.TrialBalance.LegacyReports
{
    public static class TBColumnType
    {
        public const int PeriodColumn = 2;
        public const int JournalEntry = 3;
        public const int ComputedColumn = 6;
    }
}
