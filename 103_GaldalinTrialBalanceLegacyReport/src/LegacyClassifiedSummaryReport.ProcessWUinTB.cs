/*
 * Places write-up journal entries for the current trial balance into the open Excel summary sheet,
 * beneath the rows of their accounts. It reads entries dated within the write-up binder range, in
 * account order. For each account it looks for the account number in column 5, from row 13 down to
 * one row past Sheet1Bottom. It inserts one new row under the account row for each entry and fills
 * it with the entry id, the type and number, and a signed amount. Sheet1Bottom grows with each
 * insert so later searches still reach the shifted rows, and the inserted rows are grouped into an
 * outline that is expanded or collapsed according to bShowJEDetail.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.BL;
using Galdalin.TrialBalance.Infrastructure.Data;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Types;
using Galdalin.TrialBalance.Data;
using System;
using UpgradeHelpers;
using UpgradeHelpers.Helpers;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL.ExportData;
using Galdalin.TrialBalance.BL.ImportPMData;
using Galdalin.CommonLibrary.Otl;
using System.Data;
using System.Drawing;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Always returns null. Its results are the rows it writes into the workbook through oxlAPP
        /// and the increase in Sheet1Bottom, one per inserted row.
        /// </summary>
        object ProcessWUinTB()
        {
            try {
                // The FunctionTimer lives for the whole body and is disposed on every exit,
                // including the return and a thrown exception.
                using (new FunctionTimer())
                {

                    int iRow = 0;
                    string sPreAcctNo = String.Empty;
                    // iClass is set to "2" before use and never changed afterward, so every
                    // FindColumnInRow10 lookup uses "2" and the class comparison in the inner loop
                    // always holds.
                    string iClass = String.Empty;
                    int iColumn = 0;
                    int iPlaceColumn = 0;
                    int iPrevClassRow = 0;

                    int iCurrClassColumn = 0;
                    int iPrevClassColumn = 0;

                    string amount = String.Empty;
                    // amountColumn is used as a row index and breakoutColumn as a column, so the
                    // search range starts at row 13, column 5.
                    int breakoutColumn = 5;
                    int amountColumn = 13;

                    string startDate = String.Empty;
                    string endDate = String.Empty;

                    // Both dates are filled by reference. DateTime.Parse throws if either cannot
                    // be parsed, and that exception goes through the catch below and is rethrown.
                    LegacyReportsStaticFunctions.GetWUBinderDate(ref startDate, ref endDate);

                    // Rows come ordered by account first, so all entries for one account come
                    // next to each other and are grouped as a single block.
                    string q = "SELECT  DISTINCT wuj.JournalEntryGuid AS WUJ_ID, wuj.JournalEntryCharNo AS Number, wujt.Abbreviation AS Abbrev, " 
                             + "wuj.Amount, a.AccountCharNo AS Account," 
                             + "wuj. TransactionDt " 
                             + "FROM  Account AS a INNER JOIN WriteUpJournalType wujt INNER JOIN WriteUpJournalEntry wuj ON  wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID ON  (a.AccountIntID = wuj.AccountIntID AND" 
                             + "  a.TrialBalanceIntID = wuj.TrialBalanceIntID) WHERE " 
                             + " wuj.TransactionDt BETWEEN '" + DateTime.Parse(startDate).ToString("yyyy-MM-dd") + "' AND '" + DateTime.Parse(endDate).ToString("yyyy-MM-dd") + "' AND" 
                             + "  a.TrialBalanceIntID = " + gTrialBalanceIntID.ToString() + 
                             " ORDER BY a.AccountCharNo, wuj.TransactionDt, wuj.JournalEntryCharNo, wuj.JournalEntryGuid";

                    // If the record set is at EOF straight away, there are no entries in range and
                    // the method returns null without touching the sheet.
                    ADORecordSetHelper rs = gConnectionObject.GetConnDataSetCI(q);

                    if (!rs.EOF)
                    {
                        // Seeding sPreAcctNo with the first account lets the inner loop accept the
                        // very first record.
                        sPreAcctNo = rs["Account"].ToString();                       
                        iClass = "2";                        

                        while (!rs.EOF)
                        {
                            // Selecting the range makes its top-left cell, row 13 column 5, the
                            // active cell, which is where Find starts.
                            oxlAPP.get_Range(oxlAPP.Cells[amountColumn, breakoutColumn], oxlAPP.Cells[Sheet1Bottom + 1, breakoutColumn]).Select();

                            // xlWhole matching means only a cell holding exactly the account number
                            // matches; the first match after the active cell wins.
                            if (oxlAPP.Selection.Find(rs["Account"], oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false) != null)
                            {
                                oxlAPP.Selection.Find(rs["Account"], oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false).Activate();

                                iRow = oxlAPP.ActiveCell.Row;

                                if (iRow > 0)
                                {
                                    // iPlaceColumn holds the account's anchor row, and entry n of
                                    // the account goes to row iPlaceColumn + n. For example, with
                                    // the account on row 20, the first entry goes to row 21 and
                                    // the second to row 22.
                                    iPlaceColumn = iRow;

                                    iPrevClassRow = Convert.ToInt32(iClass);

                                    // Both counters start at 1 and only iCurrClassColumn grows, so
                                    // iPrevClassColumn <= iCurrClassColumn holds for each entry
                                    // and every entry gets its own inserted row.
                                    iPrevClassColumn = 1;
                                    iCurrClassColumn = 1;

                                    iColumn = LegacyReportsStaticFunctions.FindColumnInRow10(iClass);

                                    // If no column is found for the class, the current record is
                                    // passed over without writing anything and no rows are
                                    // grouped.
                                    if (iColumn > 0)
                                    {
                                        while (!rs.EOF)
                                        {
                                            iColumn = LegacyReportsStaticFunctions.FindColumnInRow10(iClass);

                                            // Records are consumed while the account matches. The
                                            // first record of another account breaks out without
                                            // MoveNext, so it stays current for the next outer
                                            // pass.
                                            if (rs["Account"].ToString() == sPreAcctNo)
                                            {
                                                if (iPrevClassRow == Conversion.Val(iClass))
                                                {
                                                    if ((iPrevClassColumn <= iCurrClassColumn))
                                                    {
                                                        // The new row is inserted at the target position,
                                                        // which pushes the existing rows down, then cleared,
                                                        // and column 3 gets the literal "G4". Sheet1Bottom
                                                        // and iRow each grow by one, so iRow ends on the
                                                        // last inserted row.
                                                        oxlAPP.Rows[iPlaceColumn + iCurrClassColumn].Insert(Type.Missing, Type.Missing);
                                                        oxlAPP.Rows[iPlaceColumn + iCurrClassColumn].ClearContents();
                                                        oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, 3].Value2 = "G4";

                                                        Sheet1Bottom++;
                                                        iRow++;
                                                    }
                                                }
                                                else
                                                {
                                                    // Reached only when the class differs from the
                                                    // previous one; it restarts numbering of the
                                                    // inserted rows at the first row under the anchor.
                                                    iPrevClassRow = Convert.ToInt32(iClass);
                                                    iCurrClassColumn = 1;
                                                }

                                                if ((iColumn > 0))
                                                {
                                                    // Three cells end at the class column: iColumn-2
                                                    // holds the entry GUID, iColumn-1 holds "Abbrev -
                                                    // Number", and iColumn holds the amount.
                                                    oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn - 2].Value2 = rs["WUJ_ID"].ToString();
                                                    oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn - 1].Value2 = rs["Abbrev"] + " - " + rs["Number"];
                                                    amount = rs["Amount"].ToString();
                                                    // Examples: "1234.5" is written as "'1,234.50 " in
                                                    // black, and "-250" becomes "'(250.00)" in red. The
                                                    // leading apostrophe makes Excel store text, so the
                                                    // NumberFormat set afterward does not change how
                                                    // either value is shown.
                                                    if ((Conversion.Val(amount) >= 0))
                                                    {
                                                        oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].Formula = "'" + Strings.Format(amount, "##,##0.00") + " ";
                                                        oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].Font.Color = ColorTranslator.ToOle(Color.Black);
                                                    }
                                                    else
                                                    {
                                                        amount = "'(" + Strings.Format(-1 * GaldalinConvert.ToDouble(amount), "##,##0.00") + ")";
                                                        oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].Value2 = amount;
                                                        oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].Font.Color = ColorTranslator.ToOle(Color.Red);
                                                    }
                                                    oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                                    oxlAPP.Cells[iPlaceColumn + iCurrClassColumn, iColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;

                                                    // Incrementing iCurrClassColumn moves the next entry
                                                    // of this account one row lower.
                                                    sPreAcctNo = rs["Account"].ToString();
                                                    iCurrClassColumn++;
                                                }

                                            }
                                            else
                                            {
                                                break;
                                            }
                                            // Reached only after a record of the same account, so
                                            // a record of a different account is never skipped
                                            // here.
                                            rs.MoveNext();
                                        }
                                    }
                                    else
                                    {
                                        rs.MoveNext();
                                    }

                                    // Example: with the anchor on row 20 and three entries, iRow
                                    // is 23 and rows "21:23" are grouped under the account row.
                                    if ((iRow > iPlaceColumn))
                                    {
                                        oxlAPP.Rows[((iPlaceColumn + 1)).ToString().Trim() + ":" + (iRow).ToString().Trim()].Select();
                                        oxlAPP.Selection.Rows.Group();
                                        GlobalFunctions.CallDoEvents();

                                        if (bShowJEDetail)
                                        {
                                            // Conversion.Val reads the leading number of the
                                            // version string, so "16.0" gives 16. Versions below
                                            // 12 toggle Range.ShowDetail on the first detail row;
                                            // later ones run SHOW.DETAIL with the anchor row.
                                            if (Conversion.Val(oxlAPP.Version) < 12)
                                            {
                                                oxlAPP.Rows[(iPlaceColumn + 1)].ShowDetail = true;
                                            }
                                            else
                                            {
                                                oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iPlaceColumn + ",TRUE)");
                                            }
                                        }
                                        else
                                        {
                                            if (Conversion.Val(oxlAPP.Version) < 12)
                                            {
                                                oxlAPP.Rows[iPlaceColumn + 1].ShowDetail = false;
                                            }
                                            else
                                            {
                                                oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iPlaceColumn + ",FALSE)");
                                            }
                                        }

                                        // With the summary row above, the account row heads its
                                        // group of detail rows in the outline.
                                        oxlAPP.ActiveSheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                                    }

                                    // When EOF is not reached, the current record is the first one
                                    // of the next account.
                                    if (rs.EOF)
                                        break;

                                }
                                iRow++;
                                // Resetting sPreAcctNo to the current record lets the next outer
                                // pass accept it. If a stale sPreAcctNo made the inner loop exit
                                // before writing anything, the next pass searches for the same
                                // account again and fills it.
                                sPreAcctNo = rs["Account"].ToString();
                            }
                            else
                            {
                                // The account number is not on the sheet, so this entry is
                                // dropped.
                                rs.MoveNext();
                            }
                        }
                    }
                    return null;
                }
            } catch (Exception e) {
                    // The exception is wrapped in MethodExecutionArgs with no instance or
                    // arguments and handed to the shared OnException handler. The bare throw then
                    // rethrows it with its original stack trace.
                    MethodExecutionArgs argsa6 = new MethodExecutionArgs(null, null);
                    argsa6.Exception = e;
                    PostSharp.ImplementationDetails_c1efbdb9.ExceptionAspects2.a636.OnException(argsa6);
                    throw;
                }
        }
    }
}
