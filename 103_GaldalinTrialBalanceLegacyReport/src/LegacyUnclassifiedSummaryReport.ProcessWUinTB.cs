/*
 * Writes write-up journal entries from the database into the open Excel sheet, beneath the account
 * rows they belong to. ProcessWUinTB fetches entries dated within the binder date range for the
 * current trial balance, ordered by account. For each account it finds the account's cell by text
 * search in column 5, inserts one row per entry beneath it and fills in the entry's id, its type
 * abbreviation with its number, and its amount. The inserted rows are grouped into an outline
 * under the account row, expanded or collapsed according to bShowJEDetail, and the shared
 * Sheet1Bottom counter grows with each inserted row.
 */
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Aspects.TryCatching;
using Galdalin.CommonLibrary.Tracing;
using VB6 = UpgradeHelpers.VB6.Utils;
using System;
using System.Drawing;
using System.Linq;
using Galdalin.TrialBalance.Infrastructure;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Makes a single forward pass over the record set, calling only MoveNext. The sheet is
        /// driven through oxlAPP's Selection and ActiveCell, so each Find depends on what the
        /// previous steps left selected and active.
        /// </summary>
        object ProcessWUinTB()
        {
            using (new FunctionTimer())
            {
                

                int iRow = 0;
                string sAccountName = string.Empty;
                string sAccountNumber = string.Empty;
                int iCol = 0;
                int iRowStart = 0;
                int iRowEnd = 0;
                int iColInRow = 0;
                int iRowOffset = 0;
                // Despite its name, this is used as a column index: column 5 holds the account
                // text that is searched for.
                int iTitleRow = 5;
                int iDateColumnRow = 13;
                string dtmStartDate = string.Empty;
                string dtmEndDate = string.Empty;
                // Fills both date strings by reference. They must be parseable by DateTime.Parse,
                // or building the query below throws.
                LegacyReportsStaticFunctions.GetWUBinderDate(ref dtmStartDate, ref dtmEndDate);
                // The dates are embedded as yyyy-MM-dd literals, and BETWEEN includes both ends.
                // Ordering by account first makes all entries of one account a contiguous run,
                // which the loops below rely on.
                string sSQL = "SELECT " +
                    " DISTINCT " +
                    "wuj.JournalEntryGuid AS WUJ_ID, " +
                    "wuj.JournalEntryCharNo AS Number, " +
                    "wujt.Abbreviation AS Abbrev, " +
                    "wuj.Amount, " +
                    "a.AccountCharNo AS Account," +
                    "wuj. TransactionDt " +
                    "FROM " +
                    " Account AS a " +
                    "INNER JOIN WriteUpJournalType wujt INNER JOIN " +
                    "WriteUpJournalEntry wuj ON " +
                    " wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID ON " +
                    " (a.AccountIntID = wuj.AccountIntID AND " +
                    " a.TrialBalanceIntID = wuj.TrialBalanceIntID) " +
                    "WHERE " +
                    " wuj.TransactionDt BETWEEN " +
                    "'" + (DateTime.Parse(dtmStartDate)).ToString("yyyy-MM-dd") +
                    "' AND " +
                    "'" + (DateTime.Parse(dtmEndDate)).ToString("yyyy-MM-dd") +
                    "' AND " +
                    " a.TrialBalanceIntID = " + gTrialBalanceIntID.ToString() +
                    " ORDER BY " +
                    "a.AccountCharNo, " +
                    "wuj.TransactionDt, " +
                    "wuj.JournalEntryCharNo, " +
                    "wuj.JournalEntryGuid";
                ADORecordSetHelper rs = gConnectionObject.GetConnDataSetCI(sSQL);
                // With no entries in range, the worksheet is left unchanged.
                if (!rs.EOF)
                {
                    sAccountName = Convert.ToString(rs["Account"]);

                    // sAccountNumber never changes from "2". So iRowEnd always equals it, and
                    // FindColumnInRow10 is always asked for the same column.
                    sAccountNumber = "2";

                    while (!rs.EOF)
                    {
                        // Selects column 5 from row 13 down to one row past Sheet1Bottom, so Find
                        // searches only that range, starting after the current active cell.
                        oxlAPP.Range[oxlAPP.Cells[iDateColumnRow, iTitleRow], oxlAPP.Cells[Sheet1Bottom + 1, iTitleRow]].Select();
                        // Find is called twice, first to test for a match and then to activate it.
                        // xlWhole means only a cell holding exactly the account text matches.
                        if (((Range)oxlAPP.Selection).Find(rs["Account"], oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false) != null)
                        {
                            ((Range)oxlAPP.Selection).Find(rs["Account"], oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false).Activate();
                            iRow = oxlAPP.ActiveCell.Row;
                           

                            if (iRow > 0)
                            {
                                // iRowStart stays on the account row, while iRowOffset counts
                                // entry rows below it, starting at 1 for the row directly beneath.
                                iRowStart = iRow;
                                iRowEnd = Convert.ToInt32(sAccountNumber);
                                iCol = 1;
                                iRowOffset = 1;
                                iColInRow = LegacyReportsStaticFunctions.FindColumnInRow10(sAccountNumber);
                                if (iColInRow > 0)
                                {
                                    while (!rs.EOF)
                                    {
                                        iColInRow = LegacyReportsStaticFunctions.FindColumnInRow10(sAccountNumber);
                                        // Entries arrive ordered by account, so the inner loop
                                        // stops at the first entry for the next account. The
                                        // outer loop then searches for that account.
                                        if (Convert.ToString(rs["Account"]) == sAccountName)
                                        {
                                            if (iRowEnd == VB6.StringsHelper.ToDoubleSafe(sAccountNumber))
                                            {
                                                // iCol stays 1, and iRowOffset starts at 1 and only
                                                // grows, so this holds for every entry: each entry
                                                // gets a freshly inserted blank row. For example,
                                                // the third entry under an account at row 40 goes
                                                // into a new row 43.
                                                if (iCol <= iRowOffset)
                                                {
                                                    oxlAPP.Rows[iRowStart + iRowOffset].Insert();
                                                    oxlAPP.Rows[iRowStart + iRowOffset].ClearContents();
                                                    // Each inserted row gets the literal "G4" in column
                                                    // 3.
                                                    oxlAPP.Cells[iRowStart + iRowOffset, 3].Value2 = "G4";
                                                    // Keeps the shared bottom marker, and with it the
                                                    // search range, in step with the inserted row. iRow
                                                    // tracks the last inserted row for the grouping
                                                    // below.
                                                    Sheet1Bottom = Sheet1Bottom + 1;
                                                    iRow = iRow + 1;
                                                }
                                            }
                                            else
                                            {
                                                iRowEnd = Convert.ToInt32(sAccountNumber);
                                                iRowOffset = 1;
                                            }

                                            // Only entries whose amount column was found get
                                            // values and advance iRowOffset.
                                            if (iColInRow > 0)
                                            {
                                                // Values go into the two columns left of the amount
                                                // column: first the entry id, then the abbreviation,
                                                // a dash and the entry number.
                                                oxlAPP.Cells[iRowStart + iRowOffset, iColInRow - 2].Value2 = (((object)rs["WUJ_ID"])).ToString();


                                                oxlAPP.Cells[iRowStart + iRowOffset, (iColInRow - 1)].Value2 = Convert.ToString(rs["Abbrev"]) + " - " + Convert.ToString(rs["Number"]);
                                                string sDebitOrCreditAmount = Convert.ToString(rs["Amount"]);
                                                // Non-negative amounts become apostrophe-prefixed
                                                // text in black, for example 1234.5 gives "1,234.50
                                                // " with a trailing space. Negative ones are negated
                                                // and wrapped in parentheses in red, for example
                                                // -1234.5 gives "(1,234.50)".
                                                if (VB6.StringsHelper.ToDoubleSafe(sDebitOrCreditAmount) >= 0)
                                                {
                                                    oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].Formula = "'" + VB6.StringsHelper.Format(sDebitOrCreditAmount, "##,##0.00") + " ";
                                                    oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].Font.Color = ColorTranslator.ToOle(Color.Black);
                                                }
                                                else
                                                {
                                                    sDebitOrCreditAmount = "'(" + VB6.StringsHelper.Format(-1 * GaldalinConvert.ToDouble(sDebitOrCreditAmount), "##,##0.00") + ")";
                                                    oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].Value2 = sDebitOrCreditAmount;
                                                    oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].Font.Color = ColorTranslator.ToOle(Color.Red);
                                                }
                                                // Both branches store apostrophe-prefixed text; this
                                                // number format and the right alignment are set on
                                                // the cell either way.
                                                oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                                oxlAPP.Cells[iRowStart + iRowOffset, iColInRow].HorizontalAlignment = XlHAlign.xlHAlignRight;
                                                sAccountName = Convert.ToString(rs["Account"]);
                                                iRowOffset = iRowOffset + 1;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                        rs.MoveNext();
                                    }
                                }
                                else
                                {
                                    // When the amount column is not found, one entry is skipped.
                                    // No row is inserted, so no group is made for this pass.
                                    rs.MoveNext();
                                }
                                // True only when at least one row was inserted under this account.
                                if ((iRow > iRowStart))
                                {
                                    // Groups the rows from just below the account through the last
                                    // inserted row. For example, an account at row 40 with three
                                    // entries groups rows 41:43. Conversion.Str puts a leading
                                    // space before positive numbers, hence the Trim.
                                    oxlAPP.Rows[Conversion.Str(iRowStart + 1).Trim() + ":" + Conversion.Str(iRow).Trim()].Select();
                                    oxlAPP.Selection.Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                    GlobalFunctions.CallDoEvents();

                                    // Below Excel version 12, the group is toggled through the
                                    // row's ShowDetail property; from version 12 on, it is toggled
                                    // through the SHOW.DETAIL macro.
                                    if (bShowJEDetail)
                                    {
                                        if (Conversion.Val(oxlAPP.Version) < 12.0)
                                        {
                                            oxlAPP.Rows[iRowStart + 1].ShowDetail = true;
                                        }
                                        else
                                        {
                                            // The macro is given the account row above the group,
                                            // the group's summary row.
                                            oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iRowStart + ",TRUE)");
                                        }
                                    }
                                    else
                                    {
                                        if (Conversion.Val(oxlAPP.Version) < 12.0)
                                        {
                                            oxlAPP.Rows[iRowStart + 1].ShowDetail = false;
                                        }
                                        else
                                        {
                                            oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iRowStart + ",FALSE)");
                                        }
                                    }
                                    // Places the outline's summary row above its details, matching
                                    // the account row that sits above its entries.
                                    oxlAPP.ActiveSheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                                }
                                // The inner loop used up the records, so the outer loop ends here,
                                // before rs is read again.
                                if (rs.EOF)
                                {
                                    break;
                                }
                            }
                            // Steps past the last inserted row. sAccountName takes the next
                            // entry's account, which the outer loop searches for next.
                            iRow = iRow + 1;
                            sAccountName = Convert.ToString(rs["Account"]);
                        }
                        else
                        {
                            // An account with no matching cell is skipped one entry at a time, and
                            // each of its entries repeats the search.
                            rs.MoveNext();
                        }
                    }
                }
            }
            // Returns null in every case; the method's only results are the changes made to the
            // worksheet.
            return null;
        }
    }
}
