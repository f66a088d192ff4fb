using Galdalin.TrialBalance.Data.Functions;
using System;
using Microsoft.Office.Interop.Excel;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    /// <summary>
    /// Static functions for interacting with TB-Link in the Office context
    /// </summary>
    public static class TBLinkOfficeStaticFunctions
    {
        /// <summary>
        /// Get the cell at the last row and last column with content in the sheet.
        /// </summary>
        /// <param name="TheSheet">Sheet in which to find the range.</param>
        /// <returns>Range of the cell at the last row and last column in the sheet with content.</returns>
        public static Range RealLastCell(_Worksheet TheSheet)
        {
            try
            {
                TheSheet.Application.ScreenUpdating = false;

                // Excel's last cell can lie past the real data, for example after contents are
                // cleared, so it is only a starting point for the backward scans below.
                var startingRange = TheSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);

                int row = startingRange.Row;
                // Walk up until a row has any non-empty cell; stops at row 1 so an empty sheet
                // yields row 1.
                while (TheSheet.Application.WorksheetFunction.CountA(TheSheet.Rows[row, Type.Missing]) == 0 && (row != 1))
                {
                    row--;
                }

                int column = startingRange.Column;
                // Same walk leftward over columns, stopping at column 1; the result can be a blank
                // cell when the last row and last column hold data in different places.
                while (TheSheet.Application.WorksheetFunction.CountA(TheSheet.Columns[column, Type.Missing]) == 0 && (column != 1))
                {
                    column--;
                }

                // Screen updating is restored only on success; if an Excel call throws, it is left
                // off.
                TheSheet.Application.ScreenUpdating = true;
                Range range = TheSheet.Cells[row, column];
                return range;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Get the Guid used to identify the direct selection binder in this context.
        /// </summary>
        /// <param name="oApp">Application in which to get the guid. Currently supported: Excel</param>
        /// <returns>Guid string to use in getting the binder.</returns>
        public static string GetBinderGuid(Object oApp)
        {
            try
            {
                try
                {
                    // Only Excel and Word hosts are recognised; any other object, or null, falls
                    // through to an empty string.
                    if (oApp is Microsoft.Office.Interop.Excel._Application)
                    {
                        return ExcelGlobalFunctions.GetBinderGuid(oApp as Microsoft.Office.Interop.Excel._Application);
                    }
                    if (oApp is Microsoft.Office.Interop.Word._Application)
                    {
                        return WordGlobalFunctions.GetBinderGuid(oApp as Microsoft.Office.Interop.Word._Application);
                    }
                }
                catch (Exception ex)
                {
                    // A failure inside a host lookup is traced and swallowed, so callers see an
                    // empty string rather than an exception.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }
    }
}
