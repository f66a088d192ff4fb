/*
 * Sets up printing for the worksheets of the Excel application's active workbook, driven by the
 * "Workpaper Type" custom document property. SetPrintArea walks the worksheets with a 1-based
 * counter. Trial balance workpapers send every sheet index to SetPrintAreaTB; other workpapers
 * only touch sheet 4, plus sheet 1 for the JAOLS type. Both routes call SetPrintAreaForSheet,
 * which sets repeating title rows, clears the print area and has SetPrintSheetUnderline draw a
 * thin bottom border under the header cells.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
    public class Printing
    {
        /// <summary>
        /// Does nothing when there is no current sheet, when it is an Excel 4 macro sheet, or when
        /// the workbook has no "Workpaper Type" value.
        /// </summary>
        public static void SetPrintArea(ICommandContextExcel commandContext)
        {
            string workpaperType = "";
            // Holds the 1-based position of the sheet in the enumeration. It is raised at the end
            // of every iteration and decides which sheets are processed.
            int counter1 = 1;
            dynamic cOLUMN_B = null;

            if (commandContext.Sheet == null)
            {
                return;
            }
            if (((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Sheet).Type == Microsoft.Office.Interop.Excel.XlSheetType.xlExcel4MacroSheet)
            {
                return;
            }

            workpaperType = InteropCDPHelper.GetCdpAsString(commandContext.Workbook, "Workpaper Type", "");

            if (!string.IsNullOrEmpty(workpaperType))
            {
                foreach (Microsoft.Office.Interop.Excel.Worksheet oSheet in commandContext.ExcelApp.Worksheets)
                {
                    // Reset for each sheet, so a shift to row 13 on one sheet does not carry over
                    // to the next.
                    int repeat_header_row = 12;
                    if (!commandContext.Workpaper.IsTrialBalance)
                    {
                        if (workpaperType == "JAOLS")
                        {
                            if (counter1 == 1)
                            {
                                try
                                {
                                    // Row 13 counts as an extra header row when its column B is
                                    // empty and its column A shows "-2". Then titles run to row 13
                                    // instead of 12.
                                    cOLUMN_B = ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[repeat_header_row + 1, 2]).Value[XlRangeValueDataType.xlRangeValueDefault] == null;

                                    if (cOLUMN_B && ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[repeat_header_row + 1, 1]).Text.ToString() == "-2")
                                    {
                                        repeat_header_row = repeat_header_row + 1;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    GaldalinTrace.WriteException(exc);
                                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                                }

                                // This call sits outside the try, so an exception rethrown by
                                // SetPrintSheetUnderline leaves SetPrintArea instead of showing a
                                // message box.
                                SetPrintAreaForSheet(commandContext, repeat_header_row, oSheet);
                            }
                        }
                        // This check is independent of the JAOLS block. For JAOLS both sheet 1 and
                        // sheet 4 are set up; for any other non-trial-balance type only sheet 4
                        // is.
                        if (counter1 == 4)
                        {
                            try
                            {
                                cOLUMN_B = ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[repeat_header_row + 1, 2]).Value[XlRangeValueDataType.xlRangeValueDefault] == null;

                                if (cOLUMN_B && ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[repeat_header_row + 1, 1]).Text.ToString() == "-2")
                                {
                                    repeat_header_row = repeat_header_row + 1;
                                }
                            }
                            catch (Exception exc)
                            {
                                GaldalinTrace.WriteException(exc);
                                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                            }

                            SetPrintAreaForSheet(commandContext, repeat_header_row, oSheet);
                        }
                    }
                    else
                    {
                        // Passes the loop position as an index into the workbook's Sheets, so each
                        // position is handled by SetPrintAreaTB.
                        SetPrintAreaTB(commandContext, counter1);
                    }
                    counter1++;
                }
            }
        }
        private static void SetPrintAreaForSheet(ICommandContextExcel commandContext, int repeat_header_row, Microsoft.Office.Interop.Excel.Worksheet oSheet)
        {
            try
            {
                // Conversion.Str puts a leading space before positive numbers, which Trim removes.
                // For repeat_header_row 12 the result is "$1:$12".
                oSheet.PageSetup.PrintTitleRows = "$" + Conversion.Str(1).Trim() + ":$" + (Conversion.Str(repeat_header_row)).Trim();
                oSheet.PageSetup.PrintTitleColumns = string.Empty;
            }
            catch (Exception ex)
            {
                // Page setup failures here are only traced, so the print area is still cleared and
                // the underline still drawn.
                GaldalinTrace.WriteException(ex);
            }

            try
            {
                oSheet.PageSetup.PrintArea = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // The underlined header row is two rows above the last title row. With 12 it is row
            // 10.
            SetPrintSheetUnderline(commandContext, repeat_header_row - 2, oSheet);

        }
        private static void SetPrintSheetUnderline(ICommandContextExcel commandContext, int header_row, Microsoft.Office.Interop.Excel._Worksheet oSheet)
        {
            int counter1;

            try
            {
                // Uses true when the property is absent. This overwrites the value SetPrintAreaTB
                // sets just before, which uses false as its default.
                oSheet.PageSetup.BlackAndWhite = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bPrintASBlackWhite", true);

                int MaxRow = 0;

                // The border goes on the row below the header row, or two rows below it for trial
                // balances. With header_row 10 that is row 12 for a trial balance and row 11
                // otherwise.
                if (commandContext.Workpaper.IsTrialBalance)
                {
                    MaxRow = header_row + 2;
                }
                else
                {
                    MaxRow = header_row + 1;
                }

                // Scans header columns from B up to column 254 at most, stopping earlier at the
                // end markers below.
                for (counter1 = 2; counter1 <= 254; counter1++)
                {

                if (commandContext.Workpaper.IsTrialBalance)
                {
                	if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[header_row, counter1]).Value) == null)
                    {
                        break;
                    }
                }
                else
                {
                	// On non-trial-balance sheets a header cell reading "-1" or "(1.00)" marks the
                	// end of the header columns.
                	if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[header_row, counter1]).Value) == "-1"
                	    || Convert.ToString(((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[header_row, counter1]).Value) == "(1.00)")
                    {
                        break;
                    }
                }
                
                    
                // Only columns with a non-empty header value get a thin continuous bottom border.
                if (!string.IsNullOrEmpty(Convert.ToString(((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[header_row, counter1]).Value)))
                {
                    ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[MaxRow, counter1]).Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    ((Microsoft.Office.Interop.Excel.Range)oSheet.Cells[MaxRow, counter1]).Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                }


            }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Rethrown after tracing, so callers decide whether a message box is shown.
                throw;
            }
        }
        private static void SetPrintAreaTB(ICommandContextExcel commandContext, int sheetIndex)
        {
            Microsoft.Office.Interop.Excel.Range oLastCell = default(Microsoft.Office.Interop.Excel.Range);
            string oPrintArea;

            try
            {
                // The application is stored in the shared global before RealLastCell is called.
                LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)commandContext.ExcelApp;
                oLastCell = LegacyReportsStaticFunctions.RealLastCell((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Sheets[sheetIndex]);
                if (!(oLastCell == null))
                {
                    // A last cell of A1, or no last cell at all, leaves the sheet's page setup
                    // unchanged.
                    if ((!((oLastCell.Row == 1) && (oLastCell.Column == 1))))
                    {
                        ((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Sheets[sheetIndex]).PageSetup.PrintArea = string.Empty;
                        // The range text spans from A1 to the last used cell and is applied only
                        // after SetPrintAreaForSheet.
                        oPrintArea = LegacyJournalEntrySheet.NumToRange(1, 1, oLastCell.Column, oLastCell.Row);
                        ((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Worksheets[sheetIndex]).PageSetup.BlackAndWhite = InteropCDPHelper.GetCdpAsBool(commandContext.Workbook, "bPrintASBlackWhite", false);
                        // This call clears the print area and sets titles to rows 1 to 12, and it
                        // underlines row 12 from header row 10. The print area and title rows
                        // written after it therefore take effect, ending with titles on rows 11
                        // and 12.
                        SetPrintAreaForSheet(commandContext, 12, (Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Sheets[sheetIndex]);
                        ((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Sheets[sheetIndex]).PageSetup.PrintArea = oPrintArea;
                        ((Microsoft.Office.Interop.Excel.Worksheet)commandContext.Workbook.Sheets[sheetIndex]).PageSetup.PrintTitleRows = "$11:$12";
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors from this sheet, including a rethrown underline failure, are traced and
                // shown, and the loop in SetPrintArea goes on to the next sheet.
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
        }
    }
}
