/*
 * Finds the last filled column on a metadata row of the active worksheet by scanning rightward
 * from column 6 until a cell has no value.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Reports.UI;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.Engine.Data.Services;
using Galdalin.TrialBalance.Reports.Engine.Data.ServiceObjects;
using Galdalin.TrialBalance.Reports.Interfaces;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    public partial class ExcelWorkSheetBLItem
    {
        private int GetColumnsInWorkSheet(int lastRowIndex)
        {
            try
            {
                // Only the row number of the returned range is used.
                Microsoft.Office.Interop.Excel.Range columnRange = GetRowRange(this.ActiveWorkSheet, "Col_Metadata_row_2", lastRowIndex);
                // Columns before 6 are never checked.
                int column = 6;
                while (true)
                {
                    if (this.ActiveWorkSheet.Cells[columnRange.Row, column] != null && this.ActiveWorkSheet.Cells[columnRange.Row, column].Value != null)
                    {
                        column += 1;
                    }
                    else
                        break;
                }

                // Step back from the first empty cell to the last filled one: if columns 6 to 9
                // hold values, the loop stops at 10 and 9 is returned. If column 6 is empty, 5 is
                // returned.
                column -= 1;
                return column;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
