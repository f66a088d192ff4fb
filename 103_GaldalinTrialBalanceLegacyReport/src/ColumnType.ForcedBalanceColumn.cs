// ColumnType: the CellInfo.ColumnType of a legacy report's forced-balance ("DIF" formula) column, which 103's
// LegacyReportExcelProperties sets; its source is not in the tree. Numbered nowhere: 7 collides with none of the
// column types 103 numbers (DbColumnType 0 to 6).
namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class ColumnType
    {
        public const int ForcedBalanceColumn = 7;
    }
}
