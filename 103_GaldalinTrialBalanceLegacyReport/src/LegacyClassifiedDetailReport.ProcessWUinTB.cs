/*
 * Places write-up journal entries for the current trial balance onto the classified detail
 * worksheet, under the row of the account each one posts to. Entries in the write-up date range
 * are read ordered by account, so each account's entries arrive together. For each account the
 * code finds its row in column 5, inserts detail rows beneath it, and writes the entry id, the
 * type and number, and the amount in columns placed by GetTBColumnIndex. Inserted rows are grouped
 * as an outline and expanded or collapsed according to bShowJEDetail. Sheet1Bottom is raised for
 * each inserted row so later searches still reach the end of the data.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
   using System;
   using System.Drawing;
   using Galdalin.CommonLibrary;
   using Galdalin.CommonLibrary.Tracing;
   using Galdalin.TrialBalance.Infrastructure;
   using UpgradeHelpers.VB6.DB.ADO;
   using UpgradeHelpers.VB6.Utils;
   using Microsoft.Office.Interop.Excel;
   using Microsoft.VisualBasic;

   public partial class LegacyClassifiedDetailReport : LegacyReport
   {
      private void ProcessWUinTB()
      {

         using (new FunctionTimer())
         {

            try
            {

               Scripting.Dictionary dictLookup = null;
               Microsoft.Office.Interop.Excel.Range WUSearch = null;
               string sWUStartDate = String.Empty;
               string sWUEndDate = String.Empty;
               // Both dates come back through the ref strings. DateTime.Parse reads them under the
               // current culture, so a value that won't parse throws and lands in the catch below.
               LegacyReportsStaticFunctions.GetWUBinderDate(ref sWUStartDate, ref sWUEndDate);

               // Ordering by account number first keeps each account's entries next to each other.
               // The inner loop needs this: it stops at the first record with a different account
               // and leaves that record for the next outer pass. The dates and trial balance id
               // are joined into the text, with the dates as yyyy-MM-dd.
               string sSQL = " SELECT " +
                 " wuj.JournalEntryGuid AS WUJ_ID, wuj.JournalEntryCharNo AS Number, " +
                 " wujt.Abbreviation AS Abbrev, wuj.Amount, " +
                 " a.AccountCharNo AS Account, wuj. TransactionDt " +
                 " FROM " +
                 " Account AS a " +
                 " INNER JOIN WriteUpJournalEntry wuj " +
                 " ON " +
                 " (a.AccountIntID = wuj.AccountIntID AND " +
                 " a.TrialBalanceIntID = wuj.TrialBalanceIntID) " +
                 " INNER JOIN WriteUpJournalType wujt " +
                 " ON (wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID AND " +
                 "wujt.TrialBalanceIntID = wuj.TrialBalanceIntID) " +
                 " WHERE " +
                 " wuj.TransactionDt BETWEEN '" + DateTime.Parse(sWUStartDate).ToString("yyyy-MM-dd") + "' AND '" + DateTime.Parse(sWUEndDate).ToString("yyyy-MM-dd") + "' AND " +
                 " a.TrialBalanceIntID = " + (LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString() +
                 " ORDER BY a.AccountCharNo, wuj.TransactionDt, " +
                 "wuj.JournalEntryCharNo, " +
                 "wuj.JournalEntryGuid";

               ADORecordSetHelper WUJRecordSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQL);

               // An empty result writes nothing to the sheet.
               if (!(WUJRecordSet.EOF))
               {
                  // vTestAccountNo holds the account whose entries are being written. vEndRow
                  // starts at "2" and is handed to GetTBColumnIndex by ref, which may change it.
                  string vTestAccountNo = Convert.ToString(WUJRecordSet["Account"]);
                  string vEndRow = "2";
                  while (!(WUJRecordSet.EOF))
                  {
                     // The search range runs down column 5, the column matched against the account
                     // number, from row 13 to one row past Sheet1Bottom.
                     object vRange = LegacyReportsGlobalVariables.oxlAPP.Cells[13, 5];
                     LegacyReportsGlobalVariables.oxlAPP.Application.Range[vRange, LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(Sheet1Bottom + 1), 5]].Select();

                     // Matches the whole cell against formulas, searching forward from the active
                     // cell. A null result means the account has no row on the sheet.
                     WUSearch = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection.Find(WUJRecordSet["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
                     if (WUSearch != null)
                     {
                        WUSearch.Activate();
                        // iStartRow moves down with each inserted row while iEndRow stays on the
                        // account row, so their difference is the number of inserted detail rows.
                        int iStartRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
                        int iEndRow = 0;
                        if (iStartRow > 0)
                        {
                           iEndRow = iStartRow;
                           // iDT keeps vEndRow as a number so the inner loop can spot a change
                           // made by GetTBColumnIndex. iOffset counts rows below the account row
                           // for the next entry.
                           int iDT = GaldalinConvert.ToInt32(vEndRow);
                           int iUnbound = 1;
                           int iOffset = 1;
                           // The same dictLookup reference is passed on every call, so whatever it
                           // holds carries across calls. A result of zero or less skips one record
                           // and writes nothing for it.
                           int iClassifiedCol = LegacyReportsStaticFunctions.GetTBColumnIndex(ref dictLookup, ref vEndRow);
                           if (iClassifiedCol > 0)
                           {
                              while (!(WUJRecordSet.EOF))
                              {
                                 // Looked up again for each record, which may update vEndRow
                                 // before it is compared with iDT.
                                 iClassifiedCol = LegacyReportsStaticFunctions.GetTBColumnIndex(ref dictLookup, ref vEndRow);

                                 if (Convert.ToString(WUJRecordSet["Account"]) == vTestAccountNo)
                                 {
                                    // While vEndRow is unchanged, each entry gets a newly inserted
                                    // blank row at iEndRow + iOffset, marked G4 in column 3. For
                                    // example, with the account on row 40, the first entry inserts
                                    // row 41 and the second inserts row 42.
                                    if (iDT == StringsHelper.ToDoubleSafe(vEndRow))
                                    {
                                       if (iUnbound <= iOffset)
                                       {
                                          LegacyReportsGlobalVariables.oxlAPP.Rows[(System.Int32)(iEndRow + iOffset), Type.Missing].Insert(Type.Missing, Type.Missing);
                                          LegacyReportsGlobalVariables.oxlAPP.Rows[(System.Int32)(iEndRow + iOffset), Type.Missing].ClearContents();
                                          LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), 3].Value2 = "G4";
                                          Sheet1Bottom++;
                                          iStartRow++;
                                       }
                                    }
                                    else
                                    {
                                       // When vEndRow has changed, writing restarts on the first
                                       // row under the account and no row is inserted, so the
                                       // entry goes into a row already there.
                                       iDT = GaldalinConvert.ToInt32(vEndRow);
                                       iOffset = 1;
                                    }
                                    if (iClassifiedCol > 0)
                                    {

                                       // The entry id goes two columns left of the amount column,
                                       // and "Abbrev - Number" goes one column left.
                                       LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), (System.Int32)(iClassifiedCol - 2)].Value2 = WUJRecordSet["WUJ_ID"].ToString();

                                       LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), (System.Int32)(iClassifiedCol - 1)].Value2 = Convert.ToString(WUJRecordSet["Abbrev"]) + " - " + Convert.ToString(WUJRecordSet["Number"]);
                                       string value = Convert.ToString(WUJRecordSet["Amount"]);
                                       // The leading apostrophe stores the amount as text. For
                                       // 1234.5 the cell gets 1,234.50 plus a trailing space in
                                       // black, the space taking the place of a closing
                                       // parenthesis. For -1234.5 it gets (1,234.50) in red.
                                       if (StringsHelper.ToDoubleSafe(value) >= 0)
                                       {
                                          LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].Formula = "'" + StringsHelper.Format(value, "##,##0.00") + " ";
                                          LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].Font.Color = ColorTranslator.ToOle(Color.Black);
                                       }
                                       else
                                       {
                                          value = "'(" + StringsHelper.Format(-1 * GaldalinConvert.ToDouble(value), "##,##0.00") + ")";
                                          LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].Value2 = value;
                                          LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].Font.Color = ColorTranslator.ToOle(Color.Red);
                                       }
                                       LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                       LegacyReportsGlobalVariables.oxlAPP.Cells[(System.Int32)(iEndRow + iOffset), iClassifiedCol].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;

                                       vTestAccountNo = Convert.ToString(WUJRecordSet["Account"]);
                                       // iOffset advances only when an entry was written, so the
                                       // next entry goes one row lower.
                                       iOffset++;
                                    }
                                 }
                                 else
                                 {
                                    // There is no MoveNext here, so the outer loop searches for
                                    // the next account starting from this record.
                                    break;
                                 }
                                 WUJRecordSet.MoveNext();
                              }
                           }
                           else
                           {
                              WUJRecordSet.MoveNext();
                           }
                           // This is true only if rows were inserted. Rows iEndRow + 1 through
                           // iStartRow form one outline group: with the account on row 40 and
                           // three inserts, rows 41:43 are grouped.
                           if (iStartRow > iEndRow)
                           {
                              LegacyReportsGlobalVariables.oxlAPP.Rows[((iEndRow + 1).ToString().Trim() + ":" + (iStartRow).ToString().Trim()), Type.Missing].Select();
                              LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                              GlobalFunctions.CallDoEvents();

                              if (bShowJEDetail)
                              {
                                 // Excel versions below 12 expand or collapse through the row's
                                 // ShowDetail; later versions go through the SHOW.DETAIL Excel 4
                                 // macro on the account row above the group.
                                 if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                                 {
                                    LegacyReportsGlobalVariables.oxlAPP.Rows[(System.Int32)(iEndRow + 1), Type.Missing].ShowDetail = true;
                                 }
                                 else
                                 {
                                    LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iEndRow + ",TRUE)");
                                 }
                              }
                              else
                              {
                                 if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12)
                                 {
                                    LegacyReportsGlobalVariables.oxlAPP.Rows[(System.Int32)(iEndRow + 1), Type.Missing].ShowDetail = false;
                                 }
                                 else
                                 {
                                    LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + iEndRow + ",FALSE)");
                                 }
                              }

                              // Puts the outline's summary row above its detail, where the account
                              // row sits over its grouped entries.
                              LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Outline.SummaryRow = XlSummaryRow.xlSummaryAbove;
                           }
                           // Reaching the end inside the inner loop also ends the outer loop,
                           // because reading Account below needs a current record.
                           if (WUJRecordSet.EOF)
                           {
                              break;
                           }
                        }
                        iStartRow = iStartRow + 1;
                        // The current record is the first of the next account, or the one after a
                        // skipped record.
                        vTestAccountNo = Convert.ToString(WUJRecordSet["Account"]);
                     }
                     else
                     {
                        // The account is not on the sheet, so this record is skipped. Any further
                        // records for the same account are searched for one by one.
                        WUJRecordSet.MoveNext();
                     }
                  }
               }
            }
            catch (Exception exc)
            {
               
               // Rows inserted before the failure stay on the sheet. The exception is traced and
               // rethrown unchanged.
               GaldalinTrace.WriteException(exc);
               throw;
            }
         }
      }
   }
}
