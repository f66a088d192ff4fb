/*
 * Sizes and aligns the columns of the report sheet in the Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP, choosing each column's treatment from its header text in
 * row base_row - 1. The first column is hidden, then columns are walked left to right and each
 * header is matched against the class's column-title constants to apply a fixed width, an autofit,
 * or an autofit held within a minimum or maximum. Scanning stops at the column whose header value
 * equals con_END_OF_LINE, and that column is hidden too. The header row must already be written,
 * since every decision reads those cells.
 */
using System;
using System.Windows.Forms;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Logging;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.Cache;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.BL.Accounts;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyGeneralLedgerReport
	{

        /// <summary>
        /// Works only on cell contents already on the sheet and returns nothing. Widths are in
        /// Excel's column-width units, and setting a width of 0 hides a column.
        /// </summary>
        private void FormatSheet()
        {
            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[1, Type.Missing]).ColumnWidth = 0;
            // Column 1 was hidden above, so the scan starts at 2. The bound of 255 caps the walk
            // if no end marker is found.
            for (int col = 2; col <= 255; col++)
            {
                // The branches are tested in order and the first match wins. Title matches compare
                // upper-cased displayed Text, so case differences in the header are ignored. An
                // empty header is tested before the later titles and gets a narrow 3.4 spacer
                // width.
                if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtAccount.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 16;
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtDescription.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                }
                else if (Strings.Len(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString()) == 0)
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 3.4;
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtBegEnd.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtDebitCol.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    // The debit column keeps its autofit width unless that is 12 or less, in which
                    // case it is raised to 12. For example, an autofit of 9.5 becomes 12, while 20
                    // stays 20.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) <= 12)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 12;
                    }
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtCreditCol.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    // The credit column follows the same floor of 12 as the debit column, so the
                    // two amount columns are never narrower than 12.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) <= 12)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 12;
                    }
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtJENum.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    // Unlike the amount columns, this column is capped rather than floored. An
                    // autofit of 22 is cut to 15, while 8 is left as it is.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) >= 15)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 15;
                    }
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtJENum55.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    // This column is clamped to the range 10 to 15. The cap runs first and the
                    // floor second, so an autofit of 18 ends at 15 and one of 7 ends at 10.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) >= 15)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 15;
                    }
                    // This check runs after the cap above, so a width already cut to 15 passes
                    // through unchanged.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) < 10)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 10;
                    }
                }
                else if (((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Text.ToString().ToUpper() == con_TxtDate55.ToUpper())
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).EntireColumn.AutoFit();
                    // The date column has a floor of 13, so an autofit of 11 becomes 13.
                    if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth) <= 13)
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 13;
                    }
                }
                else if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, col]).Value) == con_END_OF_LINE)
                {
                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[col, Type.Missing]).ColumnWidth = 0;
                    // The marker is matched against the raw Value with case kept, not the
                    // upper-cased Text used by the other branches. Its column is hidden, and the
                    // loop stops so that no column to its right is changed.
                    break;
                }
            }
        }
    }
}
