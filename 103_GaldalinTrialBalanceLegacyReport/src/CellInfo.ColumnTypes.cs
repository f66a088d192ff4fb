// CellInfo.ColumnTypes: the header cell types the reports compare CellInfo.ColumnType with; declared nowhere in the
// tree. The reports' header collections hold the "Description" (Account) header with ColumnType left at CellInfo's
// 0 (the column rows carry their Columns.Type from 1 on), so ctDescription is 0.
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class CellInfo
    {
        public enum ColumnTypes
        {
            ctDescription = 0
        }
    }
}
