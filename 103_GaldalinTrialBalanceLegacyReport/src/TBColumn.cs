// TBColumn.TBColumnType: the column definition types (Columns.Type) that LegacyReportProperties names under
// Galdalin.TrialBalance.DataAccess; declared nowhere in the tree. FormulaColumns is the "DIF" formula column that
// 103's LegacyReportExcelProperties marks as ColumnType.ForcedBalanceColumn (7) for the same test; ComputedColumns is
// the calculated column the reports format as a formula column (type 4, checked there for PDIFF).
namespace Galdalin.TrialBalance.DataAccess
{
    public static class TBColumn
    {
        public static class TBColumnType
        {
            public const int ComputedColumns = 4;
            public const int FormulaColumns = Galdalin.TrialBalance.LegacyReports.ColumnType.ForcedBalanceColumn;
        }
    }
}
