// The TB sheet and LS report rows and columns that WPRefInsertValidationExcel reads, declared nowhere in the tree under
// these names. Their values are where the tree writes those lines: TrialBalanceWorkbook writes the column ids in row
// RowColumnHeaderId (10) and the account descriptions in column ColumnDescription (6), and its column header label
// lines (rows 10 and 11) carry "Description" in that column, as 103's legacy reports write them too. The LS reports
// (103) hold one value a column only in that same row 10, with "-1" in the column past the last one.
using Galdalin.TrialBalance.BL.Office.Reports;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public static class TableService
    {
        public const int TB_COLUMNS_IDS_ROW = TrialBalanceWorkbook.RowColumnHeaderId;
    }

    public static class TBSpecifics
    {
        public const int DESCRIPTION_COLUMN = TrialBalanceWorkbook.ColumnDescription;
        public const string LINE_TO_DESCRIBE = "Description";
    }

    public static class LSReportInsertService
    {
        public const int LSReportWPINDEXRow = TrialBalanceWorkbook.RowColumnHeaderId;
    }
}
