/*
 * Writes the trial balance's write-up journal entries for the binder date range into the open
 * Excel sheet, grouped under their account rows. Entries are read from one query sorted by
 * account, and each block of entries for one account is placed directly below that account's row.
 * A new sheet row is inserted for each entry, and the inserted rows are then outlined as a group
 * that is expanded or collapsed according to bShowJEDetail. Sheet1Bottom, the active cell and the
 * current selection are shared state: each insertion moves the sheet's bottom down, and each
 * search starts from the last activated cell.
 */
using System;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using XlSummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow;
using XlFindLookIn = Microsoft.Office.Interop.Excel.XlFindLookIn;
using XlLookAt = Microsoft.Office.Interop.Excel.XlLookAt;
using XlSearchOrder = Microsoft.Office.Interop.Excel.XlSearchOrder;
using XlSearchDirection = Microsoft.Office.Interop.Excel.XlSearchDirection;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.Utils;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        private object ProcessWUinTB()
        {
            // The timer is disposed when the block ends, on both the normal exit and an early
            // break.
            using (new FunctionTimer())
            {
                // row tracks the last sheet row used by the current account block; startRow is the
                // account row itself, and offset is the position of the next entry below it.
                int row = 0;
                string account = string.Empty;
                string columnKey = string.Empty;
                int column = 0;
                int startRow = 0;
                int currentColumnKey = 0;
                int groupCount = 0;
                int offset = 0;
                string amount = string.Empty;
                // Account numbers are searched in column 5, from row 13 down.
                int accountColumn = 5;
                int firstRow = 13;
                string startDate = string.Empty;
                string endDate = string.Empty;

                // startDate and endDate are filled by reference; DateTime.Parse in the query
                // throws if either value cannot be parsed as a date.
                LegacyReportsStaticFunctions.GetWUBinderDate(ref startDate, ref endDate);

                // The ORDER BY sorts by account first, so all rows for one account come next to
                // each other and are treated as a single block.
                string sql = "SELECT  DISTINCT wuj.JournalEntryGuid AS WUJ_ID, wuj.JournalEntryCharNo AS Number, wujt.Abbreviation AS Abbrev, wuj.Amount, a.AccountCharNo AS Account,wuj. TransactionDt " +
                             "FROM  Account AS a INNER JOIN WriteUpJournalType wujt INNER JOIN WriteUpJournalEntry wuj ON  wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID ON  (a.AccountIntID = wuj.AccountIntID AND  a.TrialBalanceIntID = wuj.TrialBalanceIntID) " +
                             "WHERE  wuj.TransactionDt BETWEEN '" + DateTime.Parse(startDate).ToString("yyyy-MM-dd") + "' AND '" + DateTime.Parse(endDate).ToString("yyyy-MM-dd") + "' " +
                             "AND  a.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() +
                             " ORDER BY a.AccountCharNo, wuj.TransactionDt, wuj.JournalEntryCharNo, wuj.JournalEntryGuid";

                RecordSetHelper rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
                // With no entries in the range, the sheet is left unchanged and the method returns
                // null.
                if (!rs.EOF)
                {
                    account = Convert.ToString(rs["Account"]);
                    // columnKey stays "2" throughout, so the same amount column from
                    // FindColumnInRow10 is used for every entry.
                    columnKey = "2";
                    while (!rs.EOF)
                    {
                        // The search range ends one row past Sheet1Bottom, which is incremented
                        // for each inserted row, so rows pushed down by earlier insertions stay
                        // inside the range.
                        Range searchFrom = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[firstRow, accountColumn];
                        Range searchTo = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, accountColumn];
                        LegacyReportsGlobalVariables.oxlAPP.Range[searchFrom, searchTo].Select();

                        // The lookup uses xlWhole, so only a cell holding exactly the account number
                        // counts as a match. Searching starts at the active cell, so each
                        // find moves forward from the last cell that was activated.
                        if (((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(rs["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false) != null)
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(rs["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false).Activate();
                            // Activating the match moves the active cell, so the next account's
                            // search starts after this row.
                            row = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
                            if (row > 0)
                            {
                                // Entries are written at startRow + offset, so the first entry
                                // lands directly under the account row.
                                startRow = row;
                                currentColumnKey = GaldalinConvert.ToInt32(columnKey);
                                groupCount = 1;
                                offset = 1;
                                column = LegacyReportsStaticFunctions.FindColumnInRow10(columnKey);
                                // If no amount column is found, one record is skipped and nothing
                                // is inserted for it, so row stays equal to startRow and no group
                                // is made.
                                if (column > 0)
                                {
                                    // This inner loop consumes records until the account changes
                                    // or the records run out; the outer loop then resumes with the
                                    // record that ended it.
                                    while (!rs.EOF)
                                    {
                                        column = LegacyReportsStaticFunctions.FindColumnInRow10(columnKey);
                                        if (Convert.ToString(rs["Account"]) == account)
                                        {
                                            if (currentColumnKey == StringsHelper.ToDoubleSafe(columnKey))
                                            {
                                                // groupCount is 1 and offset starts at 1, so this
                                                // test holds for each entry and a fresh row is
                                                // inserted for it. For example, an account at row 20
                                                // with three entries gets new rows 21, 22 and 23,
                                                // row ends at 23, and Sheet1Bottom grows by 3.
                                                if (!(groupCount > offset))
                                                {
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + offset]).Insert();
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + offset]).ClearContents();
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, 3]).Value2 = "G4";
                                                    // Keeping Sheet1Bottom and row in step with the
                                                    // insertion lets the search range and the later
                                                    // grouping cover the new rows.
                                                    Sheet1Bottom++;
                                                    row++;
                                                }
                                            }
                                            else
                                            {
                                                currentColumnKey = Convert.ToInt32(columnKey);
                                                offset = 1;
                                            }

                                            // The two columns left of the amount column get the
                                            // entry's identifier and its abbreviation joined to
                                            // its number, for example "ADJ - 15".
                                            if (column > 0)
                                            {
                                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column - 2]).Value2 = rs["WUJ_ID"].ToString();
                                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column - 1]).Value2 = Convert.ToString(rs["Abbrev"]) + " - " + Convert.ToString(rs["Number"]);
                                                amount = Convert.ToString(rs["Amount"]);
                                                // The leading apostrophe stores the amount as text.
                                                // A value of 1234.5 is written as 1,234.50 with a
                                                // trailing space in black, and -1234.5 is written as
                                                // (1,234.50) in red.
                                                if (StringsHelper.ToDoubleSafe(amount) >= 0d)
                                                {
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).Formula = "'" + StringsHelper.Format(amount, "##,##0.00") + " ";
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).Font.Color = ColorTranslator.ToOle(Color.Black);
                                                }
                                                else
                                                {
                                                    amount = "'(" + StringsHelper.Format(-1d * GaldalinConvert.ToDouble(amount), "##,##0.00") + ")";
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).Value2 = amount;
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).Font.Color = ColorTranslator.ToOle(Color.Red);
                                                }
                                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + offset, column]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                                                // Updating account here has no effect on the
                                                // comparison above, because it is only updated for a
                                                // record whose account already matched.
                                                account = Convert.ToString(rs["Account"]);
                                                offset++;
                                            }
                                        }
                                        else
                                        {
                                            // The record for the next account is left current, so
                                            // it is not skipped; the outer loop searches for it
                                            // next.
                                            break;
                                        }
                                        rs.MoveNext();
                                    }
                                }
                                else
                                {
                                    rs.MoveNext();
                                }

                                // Only rows inserted below the account row are grouped, which
                                // keeps the account row visible as the summary line.
                                if (row > startRow)
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(startRow + 1).Trim() + ":" + Conversion.Str(row).Trim()]).Select();
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group();
                                    // Gives pending messages a chance to run between the grouping
                                    // and the detail change.
                                    Galdalin.TrialBalance.Infrastructure.GlobalFunctions.CallDoEvents();
                                    if (bShowJEDetail)
                                    {
                                        // Before version 12, the detail is shown or hidden through
                                        // the Range ShowDetail property. From version 12 on, the
                                        // Excel 4 SHOW.DETAIL macro is used, and it is given the
                                        // account row above the group.
                                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12d)
                                        {
                                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + 1]).ShowDetail = true;
                                        }
                                        else
                                        {
                                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + startRow.ToString() + ",TRUE)");
                                        }
                                    }
                                    else
                                    {
                                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12d)
                                        {
                                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + 1]).ShowDetail = false;
                                        }
                                        else
                                        {
                                            LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + startRow.ToString() + ",FALSE)");
                                        }
                                    }
                                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                                }

                                if (rs.EOF)
                                {
                                    break;
                                }
                            }
                            // Moves row past the last row written for this block before the next
                            // account is looked up.
                            row++;
                            account = Convert.ToString(rs["Account"]);
                        }
                        else
                        {
                            // Only this one record is skipped; the next record, which may be for
                            // the same account, triggers a fresh search.
                            rs.MoveNext();
                        }
                    }
                }
            }
            // The method always returns null; its work is done on the sheet.
            return null;
        }
    }
}
