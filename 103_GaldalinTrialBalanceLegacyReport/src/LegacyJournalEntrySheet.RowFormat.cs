/*
 * Formats rows of a journal-entry worksheet through the shared Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP. SetBold, SetGray and SetBlue select a rectangle of columns
 * x1..x2 and rows y1..y2 and then style the current selection, so each call moves the active
 * selection. Set_JERowFormat reads the marker in column A of one row, picks a style for it and
 * tells the caller whether to keep going. ColorContent either walks rows down with Set_JERowFormat
 * until it returns false, or writes a -4 marker into a start row and hides that row. The debit and
 * credit column positions are cached in static fields that persist across calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet: ILegacyJournalEntrySheet
    {
        /// <summary>
        /// Cells is indexed [row, column], so the y values are rows and the x values are columns;
        /// for example SetBold(2, 5, 10, 10) bolds B10:E10.
        /// </summary>
        internal static void SetBold(int x1, int x2, int y1, int y2)
        {
            try
            {
                var xlExcel = LegacyReportsGlobalVariables.oxlAPP;
                Excel.Range Cells1 = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y1, x1];
                Excel.Range Cells2 = (Excel.Range)xlExcel.Cells[y2, x2];
                ((Excel._Application)xlExcel).Range[Cells1, Cells2].Select();
                // The font is taken from the selection made on the line above, so the Select has
                // to come first or the wrong cells would be styled.
                ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range)xlExcel.Selection).Font, true);

            }
            #region Catch Block
            catch (Exception ex)
            {
                throw;
            }
            #endregion
        }
        internal static void SetGray(int x1, int x2, int y1, int y2)
        {
            try
            {
                var excel = LegacyReportsGlobalVariables.oxlAPP;
                // Same rectangle convention as SetBold: x values are columns and y values are
                // rows.
                var Cells1 = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y1, x1];
                var Cells2 = (Excel.Range)excel.Cells[y2, x2];

            
                ((Excel._Application)excel).Range[Cells1, Cells2].Select();
                ExtensionFunctions_ExcelInterior.SetColorIndexSafely(((Excel.Range)excel.Selection).Interior, 15); //Gray 25%
            
                ((Excel.Range)excel.Selection).Interior.Pattern = Excel.Constants.xlSolid;
            
                ExtensionFunctions_ExcelFont.SetColorIndexSafely(((Excel.Range)excel.Selection).Font, 0);
            
            }
            #region Catch Block
            catch (Exception ex)
            {
                throw;
            }
            #endregion
        }
        internal static void SetBlue(int x1, int x2, int y1, int y2)
        {
            try
            {
                var excel = LegacyReportsGlobalVariables.oxlAPP;
                // Same rectangle convention; the blue fill, font colour and bold all apply to the
                // selected block.
                var Cells1 = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y1, x1];
                var Cells2 = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y2, x2];

                ((Excel._Application)excel).Range[Cells1, Cells2].Select();
                ExtensionFunctions_ExcelInterior.SetColorIndexSafely(((Excel.Range)excel.Selection).Interior, 11); //Blue
            
                ((Excel.Range)excel.Selection).Interior.Pattern = Excel.Constants.xlSolid;
            
                ExtensionFunctions_ExcelFont.SetColorIndexSafely(((Excel.Range)excel.Selection).Font, 2);
                ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range)excel.Selection).Font, true);
            
            }
            #region Catch Block
            catch (Exception ex)
            {
                throw;
            }
            #endregion
        }
        /// <summary>
        /// Returns true when the scan in ColorContent should move on to the next row, and false to
        /// stop it. The outer catch also returns false, so an unexpected Excel failure ends the
        /// scan.
        /// </summary>
        private static bool Set_JERowFormat(int myRow, int iRefresh = 0)
        {
            try
            {
                var b_Return = true;
                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Select();
                var MySheetID = string.Empty;
                
                #region Get MySheetID
                try
                {
                    // An empty cell leaves MySheetID empty, so TryParse fails below, no style is
                    // applied and the method returns true.
                    if ((((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value != null))
                    {
                        MySheetID = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value.ToString().Trim();
                    }
                    else
                    {
                        MySheetID = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                #endregion

                #region Get myLine
                int myLine;
                try
                {
                    myLine = (int)0;
                    // Values that are GUIDs or are not integers fall through unstyled and return
                    // true.
                    if ((!MySheetID.IsValidGuid()) && int.TryParse(MySheetID, out myLine))
                    {
                        if ((myLine == Convert.ToInt32(SUBTOTAL_ROW)))
                        {
                            // A value of 0 means the column has not been looked up yet. The header
                            // search runs once, and later rows reuse the cached column.
                            if ((_debitColumn == 0))
                            {
                                _debitColumn = Find_In_Minus_1_Col(_baseRow, "DEBIT");

                            }
                            if ((_creditColumn == 0))
                            {
                                _creditColumn = Find_In_Minus_1_Col(_baseRow, "CREDIT");

                            }
                            // Bolds from column B to the debit column and from B to the credit
                            // column, on this row only.
                            SetBold(2, _debitColumn, myRow, myRow);
                            SetBold(2, _creditColumn, myRow, myRow);
                        }
                        else if ((myLine == UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(JE_ROW)))
                        {
                            // The entry row gets a blue header across B:C, and the row below it
                            // gets a gray, wrapped block in B:C.
                            SetBlue(2, 3, myRow, myRow);
                            SetGray(2, 3, (myRow + 1), (myRow + 1));
                            WrapText(2, 3, (myRow + 1), (myRow + 1));
                            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 4]).Font.SetColorIndexSafely(11);
                            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 4]).Font.SetBoldSafely(true);
                        }
                        else if ((myLine == -4)) // Account List XLS
                        {
                            // A -4 marker stops the scan at this row.
                            b_Return = false;
                        }
                        else if ((myLine == 0)) // New Row
                        {
                            // With iRefresh 0 the new row is stamped -4, so later scans also stop
                            // here. With any other iRefresh the cell is left as it is, but the
                            // scan still stops.
                            if ((iRefresh == 0)) // no refresh
                            {
                                // Set to -4 because it is not a Row in the Totals page and we don't want it to refresh
                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value2 = -4;
                            }
                            b_Return = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors while styling are logged and b_Return keeps its value, so the scan
                    // goes on to the next row.
                    GaldalinTrace.WriteException(ex);
                }

                #endregion
                return b_Return;
            }
            #region Catch Block
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
            #endregion
        }
        /// <summary>
        /// iRefresh 0 scans from myBaseRow, and iRefresh 3 marks and hides a row starting from
        /// _baseRow. Any other value leaves StartRow at 0, and neither branch runs.
        /// </summary>
        internal static void ColorContent(int iRefresh = 0, int myBaseRow = 0)
        {
            try
            {
                int StartRow = 0;
                switch (iRefresh)
                {
                    case 0:
                        StartRow = myBaseRow;
                        break;
                    case 3:
                        StartRow = _baseRow;
                        break;
                }
                if ((iRefresh == 0))
                {
                    // Rows advance through My_Next_Row rather than x + 1, up to MaxRows, and the
                    // loop stops at the first row that returns false.
                    for (int x = StartRow; (x <= MaxRows); x = My_Next_Row(x, 1))
                    {
                        if ((Set_JERowFormat(x, iRefresh) == false))
                        {
                            break;
                        }
                    }
                }
                if ((iRefresh == 3))
                {
                    #region New Row Code
                    // The start row is never above row 13; for example, a _baseRow of 5 makes row
                    // 13 the row that gets the "-4" marker and is hidden.
                    if ((StartRow < 13))
                    {
                        StartRow = 13;
                    }
                    // Fill in Default Numbers
                    LegacyReportsGlobalVariables.oxlAPP.Cells[StartRow, 1].Value2 = "-4";
                    // Hiding works through the selection, so this row is left as the active
                    // selection.
                    LegacyReportsGlobalVariables.oxlAPP.Rows[StartRow].Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.EntireRow.Hidden = true;

                    #endregion
                }
            }
            #region Catch Block
            catch (Exception ex)
            {
                throw;
            }
            #endregion
        }
    }
}
