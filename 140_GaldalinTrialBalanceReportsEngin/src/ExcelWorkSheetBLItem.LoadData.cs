// LoadData(application, fullPath), the sheet load that ExcelWorkSheetBLItem's constructor calls: the full load with no
// delta generator and no data source, as ExcelWorkBookBlItem calls its own LoadData(appl, fullPath, null, null).
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        private void LoadData(Application application, string fullPath)
        {
            LoadData(application, fullPath, null, null);
        }
    }
}
