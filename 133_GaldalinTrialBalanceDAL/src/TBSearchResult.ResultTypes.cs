// TBSearchResult.TBSearchResultType: the search result types (TBSearchResult.Type) that 103's reports compare by
// name; declared nowhere in the tree. Numbered as the sibling reports compare the same search of "Columns" by number
// ("iX.Type == 2 || iX.Type == 6 // generic column or trial balance column", 103's DbColumnType: 2 balance column,
// 6 prior period column); the title column that LegacyClassifiedSubgroupReport adds to its JE columns is 3 and the
// "DIF" column it marks is 4, as the reports read these header types back as DbColumnType (JeColumnType 3,
// VarianceColumnType 4). 103 names the same class TBSearchResultType (a global alias in its project). The tbSearch*
// types are numbered as LegacyUnclassifiedSummaryReport's FormatColumn formats the same columns: 5 "General", 1, 2, 3
// and 6 right-aligned (3 with the two-decimal format of the job cost parameter), 4 the PDIFF percentage. Types is the
// same search of "Columns" under the names LegacyClassifiedSummaryReport uses (its siblings test 2 or 6 there).
namespace Galdalin.TrialBalance.DAL
{
    public partial class TBSearchResult
    {
        public static class TBSearchResultType
        {
            public const int ColumnRow = 2;
            public const int ColumnTitleOnlyRow = 6;
            public const int MajorTitleColumn = 3;
            public const int DifferenceColumn = 4;
            public const int tbSearchJobcostFieldName = 1;
            public const int tbSearchJobcostFieldLabel = 2;
            public const int tbSearchJobcostParameter = 3;
            public const int tbSearchPeriodChangeDifference = 4;
            public const int tbSearchScaledNumber = 5;
            public const int tbSearchCaraStaticFieldName = 6;
        }

        // The same "Columns" types as LegacyUnclassifiedDetailReport names them where its siblings fill zeros into the
        // columns of type 2 or 6 (LegacyUnclassifiedSummaryReport, LegacyUnclassifiedSubgroupReport).
        public enum TypeEnum
        {
            Formula = TBSearchResultType.ColumnRow,
            External_Formula = TBSearchResultType.ColumnTitleOnlyRow
        }

        public static class Types
        {
            public const int Unknown = TBSearchResultType.ColumnRow;
            public const int AccountingPeriod = TBSearchResultType.ColumnTitleOnlyRow;
        }
    }
}
