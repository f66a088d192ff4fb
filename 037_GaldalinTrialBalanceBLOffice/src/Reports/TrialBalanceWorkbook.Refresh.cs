using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
    public partial class TrialBalanceWorkbook
    {
        /// <summary>
        /// The refresh RunRefresh calls on a new workbook object, declared nowhere: reads the view and options and adds
        /// or removes the standard sheets (PreRefresh), then refreshes the active sheet, or every sheet when asked or
        /// when sheets were added or removed, each sheet taking an equal share of the progress bar.
        /// </summary>
        public void Refresh(ICommandContextExcel commandContext, bool refreshAllSheets)
        {
            _progressBar = ProgressBarFactory();
            using (new ScopeAction(() => { _progressBar.ShowBar(); }, () => { _progressBar.UnloadBar(); }))
            using (new ScopeExcelScreenUpdating(commandContext.ExcelApp))
            {
                bool sheetChanges = PreRefresh(commandContext);
                List<_Worksheet> sheets = refreshAllSheets || sheetChanges
                    ? commandContext.Workbook.Sheets.OfType<_Worksheet>().ToList()
                    : new List<_Worksheet> { commandContext.Sheet };
                _progressBarPercentPerSheet = 100f / sheets.Count;
                foreach (_Worksheet sheet in sheets)
                {
                    RefreshSheet(commandContext, sheet);
                }
            }
        }
    }
}
