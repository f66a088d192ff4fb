/*
 * Copies a QuickBooks trial balance from the active sheet into a cleared staging sheet and puts
 * the result on the clipboard. For each data row whose column B text holds character 183, the text
 * is split into columns A and B of the staging sheet, and debit minus credit goes into column C,
 * on the same row number as the source. Rows above the data start are then deleted from the
 * staging sheet so the output begins at row 1, and that block is copied. Screen updating is off
 * for the run and restored in a finally block, and any failure is logged with the inputs and
 * rethrown.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.TB;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Commands.Office.TB;

public static class QuickBooksCopyToClipboardCommandExcel
{
    /// <summary>
    /// Hold the debit and credit cells of the row last read; being static, they are shared across
    /// calls and keep the last row's cells after a call ends.
    /// </summary>
    private static Range debitColumn;
    private static Range creditColumn;
    private const string Cleansheet = "CleanSheet";
    private const char OneSpace = ' ';

    internal static void Invoke(ICommandContextExcel commandContext, QuickBookDataCoord qbCoord)
    {
        try
        {
            var application = commandContext.ExcelApp;
            try
            {
                var originalWorksheetName = ((Worksheet)application.ActiveSheet).Name;
                application.ScreenUpdating = false;
                QuickBooksImportHelper.CreateQbStagingSheet(
                    application);

                // Activate the worksheet that was just created
                ((_Worksheet)application.Application.Sheets[Cleansheet]).Activate();

                // Select and clear contents of all cells in selected worksheet
                application.Application.Cells.Select();
                ((Range)application.Application.Selection).ClearContents();

                // Get columns 'A', 'B', & 'C' in order to be able to work with
                //		the entire column at a time.
                Range debitAccountColumn = (Range)application.Columns["a"];
                // These ranges are taken while the staging sheet is active, so writes through them
                // land on that sheet even after the original sheet is reactivated below; fetching
                // them after that switch would bind them to the source sheet.
                Range debitAmountColumn = (Range)application.Columns["b"];
                Range creditAmountColumn = (Range)application.Columns["c"];

                // Return to the original sheet
                ((_Worksheet)application.Application.Sheets[originalWorksheetName]).Activate();

                // Work up to just before the totals line since these are
                //	likely to be automatically filled in by QuickBooks
                string aCell = "TOTAL";
                string rowLabel = String.Empty;
                String aVal = String.Empty;
                ((Range)application.Application.Cells[1, 1]).Select();

                // Get starting information
                int iRow = qbCoord.iDataStartRow;

                // The loop stops when column A exactly equals "TOTAL" (case-sensitive) or after the
                // last used row. Blank cells in column A keep the previous label, so empty rows do
                // not end the loop.
                Range usedRange = ((Worksheet)application.ActiveSheet).UsedRange;
                // Row number of the last used cell: a used range starting at row 3 with 10 rows
                // gives 3 + 10 - 1 = 12.
                int lastUsedRow = usedRange.Row + usedRange.Rows.Count - 1;
                if (application.Cells[iRow, 1].Value != null)
                {
                    rowLabel = application.Cells[iRow, 1].Value;
                }

                // Process each row with data down to the total line
                while (rowLabel != aCell && iRow <= lastUsedRow)
                {
                    aVal = String.Empty;
                    var accountValue = application.Cells[iRow, 2].Value;
                    if (accountValue != null)
                    {
                        aVal = accountValue.ToString();
                    }
                    // Only rows whose column B text holds character 183 are copied; other rows
                    // leave their staging row empty.
                    char c = Strings.Chr(183);
                    string dotdot = c.ToString();
                    if (aVal.Length > 0 && (aVal.IndexOf(dotdot) >= 0))
                    {
                        double debitAmt = 0.0;
                        double creditAmt = 0.0;
                        // The leading apostrophe makes Excel store each piece as text. For "1000 ·
                        // Cash" (length 11), the dot at index 5 gives column A "1000 " with its
                        // trailing space, and the first space at index 4 keeps the last 11 - 5 - 2
                        // = 4 characters, "Cash", for column B. With no space, IndexOf returns -1
                        // and the last length - 2 characters are kept.
                        debitAccountColumn.Cells[iRow, 1] = "'" + Strings.Left(aVal, aVal.IndexOf(dotdot));
                        debitAmountColumn.Cells[iRow, 1] = "'" + Strings.Right(aVal, aVal.Length - (aVal.IndexOf(OneSpace) + 1) - 2);

                        // Debit and credit are read from the source sheet at the columns given by
                        // qbCoord; blank or whitespace cells count as 0.
                        debitColumn = (Range)application.Application.Cells[iRow, qbCoord.iDebitCol];
                        String debitVal = string.Empty;
                        if (debitColumn.Value != null)
                        {
                            debitVal = debitColumn.Value.ToString();
                        }
                        
                        if (!string.IsNullOrWhiteSpace(debitVal))
                        {
                            debitAmt = GaldalinConvert.ToDouble(debitVal);
                        }
                        
                        creditColumn = (Range)application.Application.Cells[iRow, qbCoord.iCreditCol];
                        String creditVal = string.Empty;
                        if (creditColumn.Value != null)
                        {
                            creditVal = creditColumn.Value.ToString();
                        }
                        
                        if (!string.IsNullOrWhiteSpace(creditVal))
                        {
                            creditAmt = GaldalinConvert.ToDouble(creditVal);
                        }

                        // When both sides are within 0.001 of zero, an exact 0 is written;
                        // otherwise column C gets debit minus credit, so debit 500 and credit 0
                        // give 500, and debit 0 and credit 200 give -200.
                        if (Math.Abs(debitAmt) < 0.001 && Math.Abs(creditAmt) < 0.001)
                        {
                            creditAmountColumn.Cells[iRow, 1] = 0.0;
                        }
                        else
                        {
                            creditAmountColumn.Cells[iRow, 1] = debitAmt - creditAmt;
                        }
                    }
                    iRow++;
                    // The label is read after advancing, so the loop test checks the row about to
                    // be processed.
                    if (((Range)application.Application.Cells[iRow, 1]).Value != null)
                    {
                        rowLabel = ((Range)application.Application.Cells[iRow, 1]).Value.ToString();
                    }
                }

                // Select rows less than start row
                ((_Worksheet)application.Application.Sheets[Cleansheet]).Activate();
                // Deleting rows 1 through the row above the data start shifts the staging rows up;
                // with a start row of 5, rows 1:4 are removed and source row 5 lands in row 1.
                aVal = $"1:{qbCoord.iDataStartRow - 1}";
                ((Range)application.Application.Rows[aVal]).Select();
                ((Range)application.Application.Selection).Delete(XlDirection.xlUp);

                // Select A1
                ((Range)application.Application.Cells[1, 1]).Select();

                // Select everything and copy it to the clipboard
                ((Worksheet)application.Application.ActiveSheet).UsedRange.Select();
                // The selection runs from the top-left of the used range to the sheet's last cell,
                // so one rectangular block is copied.
                application.Application.Range[application.Application.Selection, 
                    application.Application.ActiveCell.SpecialCells(XlCellType.xlCellTypeLastCell)].Select();
                ((Range)application.Application.Selection).Copy();
                ((_Worksheet)application.Application.Sheets[originalWorksheetName]).Activate();
            }
            finally 
			{
                // Restored whether or not the copy succeeded, since it was turned off before the
                // staging sheet was created.
                application.ScreenUpdating = true;
            }
        }
        catch (Exception ex)
        {
            // Logs the exception with the command context and coordinates attached, then throws
            // the exception that LogException returns.
            throw ex.LogException(new {commandContext, qbCoord});
        }
    }
}
