/*
 * Writes one subtotal row of the journal entry sheet into the active Excel application. It walks
 * the header row above _baseRow one column at a time and fills the subtotal row according to each
 * header. The Account column gets a "Total" label. The Debit and Credit columns get SUM formulas
 * with a number format that depends on the locale.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
        /// <summary>
        /// myRow is the row to write; sumCounter is how many detail rows directly above it are
        /// summed.
        /// </summary>
        internal static void OutSubTotalSingle(int myRow, int myJeNum, int sumCounter)
        {
            var myCol = 1;
            string xlValue;
            // The first header cell is read through Value with a null check. Later headers are
            // read through Text, which the loop relies on being non-null.
            if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, myCol].Value != null)
            {
                xlValue = LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, myCol].Value.ToString().ToUpper();
            }
            else
            {
                xlValue = String.Empty;
            }
            // The walk stops at the first header reading "-1", or before column con_MAX_XL_Cols.
            // Headers are upper-cased, so they match in any letter case.
            while ((xlValue != "-1") && myCol < LegacyJournalEntrySheet.con_MAX_XL_Cols)
            {
                if (myCol == 1)
                {
                    // Column 1 is always tagged with SUBTOTAL_ROW, whatever its header says.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, myCol].Value2 = SUBTOTAL_ROW;
                }
                else if (xlValue == "Account".ToUpper())
                {
                    // The label is written only when the cell doesn't already read "Total".
                    if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, myCol].Value) != "Total")
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, myCol].Value2 = "Total";
                    }
                }
                else if (xlValue == "Debit".ToUpper())
                {
                    // With no detail rows, "=SUM(0)" is written, so the cell shows zero instead of
                    // an empty range.
                    if (sumCounter == 0)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _debitColumn].Value2 = "=SUM(0)";
                    }
                    else
                    {
                        // The range starts sumCounter rows up. For example, myRow 20 with
                        // sumCounter 5 starts it at row 15. It is built from the header's column,
                        // but the formula is written to _debitColumn.
                        var myRange = NumToRange(myCol, myRow - sumCounter, 1d, sumCounter);
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _debitColumn].Value2 = string.Concat(
                            "=SUM(",
                            myRange,
                            ")");
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _debitColumn].Select();
                    }

                    // Both formats show negatives in red parentheses; the French Canada one also
                    // has zero and text sections.
                    if (Localizer.IsFrenchCanada)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _debitColumn].NumberFormat =
                            "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _debitColumn].NumberFormat =
                            "#,##0.00_);[Red](#,##0.00)";
                    }
                    LegacyJournalEntrySheet.SetBorderLine();
                }
                else if (xlValue == "Credit".ToUpper())
                {
                    if (sumCounter == 0)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _creditColumn].Value2 = "=SUM(0)";
                    }
                    else
                    {
                        // This is the same construction as the debit side, with the result written
                        // to _creditColumn.
                        var myRange2 = NumToRange(myCol, myRow - sumCounter, 1d, sumCounter);
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _creditColumn].Value2 =
                            string.Concat(
                                "=SUM(",
                                myRange2,
                                ")");
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _creditColumn].Select();
                    }

                    if (Localizer.IsFrenchCanada)
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _creditColumn].NumberFormat =
                            "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, _creditColumn].NumberFormat =
                            "#,##0.00_);[Red](#,##0.00)";
                    }
                    LegacyJournalEntrySheet.SetBorderLine();
                }
                // The column is advanced before its header is read, so the loop condition tests
                // the next column's header.
                myCol++;
                xlValue = LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, myCol].Text.ToString().ToUpper();
            }
        }
    }
}
