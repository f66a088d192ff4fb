/*
 * Writes write-up journal entries for the current trial balance into the open Excel sheet as
 * grouped detail rows under each account's row. ProcessWUinTB reads the binder date range, queries
 * the entries in it and walks the sorted result one account run at a time. For each run it finds
 * the account in column 5 from row 13 down, inserts one row per entry beneath it, fills id, label
 * and amount cells, and groups the new rows. _sheet1Bottom grows as rows are inserted, and
 * _bShowJEDetail decides whether the groups start expanded.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Collections.Generic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private void ProcessWUinTB()
		{
			string L_Account;
			string L_LineItem2;
			Scripting.Dictionary ad = null;

			int L_AccountColumn = 5;
			int L_StartRow = 13;
			int L_LineItemColumn;
			var C_Date = string.Empty;
			var D_Date = string.Empty;

			// Both dates come back as strings and are re-parsed with DateTime.Parse below, so an
			// unparsable value throws before any query runs.
			LegacyReportsStaticFunctions.GetWUBinderDate(ref C_Date, ref D_Date);

			// The ORDER BY sorts by account first, so all of one account's entries form a single
			// run.
			string selectStatement = " SELECT  wuj.JournalEntryGuid AS WUJ_ID, wuj.JournalEntryCharNo AS Number,  wujt.Abbreviation AS Abbrev, wuj.Amount,  a.AccountCharNo AS Account, wuj. TransactionDt  FROM  Account AS a  INNER JOIN WriteUpJournalEntry wuj  ON  (a.AccountIntID = wuj.AccountIntID AND  a.TrialBalanceIntID = wuj.TrialBalanceIntID)  INNER JOIN WriteUpJournalType wujt  ON (wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID AND wujt.TrialBalanceIntID = wuj.TrialBalanceIntID)  WHERE  wuj.TransactionDt BETWEEN '"+DateTime.Parse(C_Date).ToString("yyyy-MM-dd")+"' AND '" + DateTime.Parse(D_Date).ToString("yyyy-MM-dd") + "' AND  a.TrialBalanceIntID = " +LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() +" ORDER BY a.AccountCharNo, wuj.TransactionDt, wuj.JournalEntryCharNo, wuj.JournalEntryGuid";

			var L_WUJEnties1 = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(selectStatement);
			if(!L_WUJEnties1.EOF)
			{
				// Seeds the account for the first Find; afterwards it always holds the account of
				// the current record.
				L_Account = Convert.ToString(L_WUJEnties1["Account"]);
				L_LineItem2 = "2";
				while(!L_WUJEnties1.EOF)
				{
					// The search range runs to _sheet1Bottom + 1, which row inserts keep moving
					// down, so accounts pushed lower are still found.
					LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[L_StartRow, L_AccountColumn], LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 1, L_AccountColumn]].Select();
					// Whole-cell match on the cell formulas, starting after the active cell and
					// searching by rows.
					var xlFind = LegacyReportsGlobalVariables.oxlAPP.Selection.Find(L_Account, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);

					if (xlFind != null)
					{
						xlFind.Activate();
						int L_FirstRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
						int L_LastRow = L_FirstRow;
						if(L_FirstRow>0)
						{
							L_LastRow = L_FirstRow;
							// Captures the line-item value this run started with; it is compared
							// against L_LineItem2 for each entry, since GetTBColumnIndex receives
							// L_LineItem2 by ref.
							int ltext_par13=Convert.ToInt32(L_LineItem2);
							int L_LineItem = 1;
							int L_LineColumn = 1;
							L_LineItemColumn = LegacyReportsStaticFunctions.GetTBColumnIndex(ref ad, ref L_LineItem2);
							if(L_LineItemColumn > 0)
							{

               // Consumes every record of one account run and stops on the first record of a
               // different account, leaving it current for the outer loop.
               while (!L_WUJEnties1.EOF)
               {

                   L_LineItemColumn = LegacyReportsStaticFunctions.GetTBColumnIndex(ref ad, ref L_LineItem2);

                   if (Convert.ToString(L_WUJEnties1["Account"]) == L_Account)
									{
										// While the line item still matches the captured value,
										// each entry gets a fresh row. Otherwise the captured
										// value is refreshed and L_LineColumn drops back to 1, so
										// that entry is written over the first detail row.
										if(ltext_par13==UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(L_LineItem2))
										{
											// L_LineItem stays 1 and L_LineColumn starts at 1 and
											// only grows, so this test holds on every pass.
											if(!(L_LineItem > L_LineColumn))
											{
                          // Inserting at FirstRow + LineColumn keeps the entries in query order:
                          // with the account at row 20, three entries land in rows 21, 22 and 23.
                          LegacyReportsGlobalVariables.oxlAPP.Rows[(L_FirstRow + L_LineColumn)].Insert();
												LegacyReportsGlobalVariables.oxlAPP.Rows[(L_FirstRow + L_LineColumn)].ClearContents();
                          LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), 3].Value2 ="G4";
                          // Both bounds move with each insert, so the search range and the later
                          // grouping cover the new rows.
                          _sheet1Bottom++;
												L_LastRow++;
											}
										}
										else
										{
											ltext_par13=Convert.ToInt32(L_LineItem2);
											L_LineColumn = 1;
										}
										if(L_LineItemColumn > 0)
										{
                        // The id goes two columns left of the amount column and the "Abbrev -
                        // Number" label one column left.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn - 2].Value2 = L_WUJEnties1["WUJ_ID"].ToString();
                        LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn - 1].Value2 = Convert.ToString(L_WUJEnties1["Abbrev"]) + " - " + Convert.ToString(L_WUJEnties1["Number"]);

 double Val = Galdalin.CommonLibrary.GaldalinConvert.ToDouble(L_WUJEnties1["Amount"]);
 if (Val >= 0)
 {
 // The leading apostrophe stores the amount as text. 1234.5 becomes "1,234.50 ", and the trailing
 // space lines it up with negatives, which end in ")".
 LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].Formula = "'" + Val.ToString("##,##0.00") + " ";
 LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Black);
 }
 else
 {
 // A negative amount is written as its absolute value in parentheses: -1234.5 becomes "(1,234.50)"
 // in red.
 LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].Value2 = "'(" + (-1 * Val).ToString("##,##0.00") + ")";
 LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
 }
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
 LegacyReportsGlobalVariables.oxlAPP.Cells[(L_FirstRow + L_LineColumn), L_LineItemColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;

                          L_Account = Convert.ToString(L_WUJEnties1["Account"]);

                          L_LineColumn++;
										}
									}
									else
									{
                  // A new account ends the run without MoveNext, so its record is handled by the
                  // next outer pass.
                  break;
									}
                 L_WUJEnties1.MoveNext();
               }
							}
							else
							{
                 // With no line-item column, only one record is skipped and the outer loop
                 // searches for the same account again.
                 L_WUJEnties1.MoveNext();
              }
							if(L_LastRow > L_FirstRow)
							{
                // Conversion.Str puts a leading space before positive numbers, so Trim is needed
                // to build a range such as "21:23".
                LegacyReportsGlobalVariables.oxlAPP.Rows[Strings.Trim(Conversion.Str(L_FirstRow + 1)) + ":" + Strings.Trim(Conversion.Str(L_LastRow))].Select();
                LegacyReportsGlobalVariables.oxlAPP.Selection.Rows.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
								GlobalFunctions.CallDoEvents();
								if(_bShowJEDetail)
								{
                  // Below version 12 the group is toggled through Rows.ShowDetail; later versions
                  // use the SHOW.DETAIL Excel 4 macro.
                  if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12D)
                  {
                      LegacyReportsGlobalVariables.oxlAPP.Rows[L_FirstRow + 1].ShowDetail = true;

                  }
                  else
                  {
                      LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + L_FirstRow + ",TRUE)");
		        }
                }
								else
								{
                  if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12D)
                  {
                      LegacyReportsGlobalVariables.oxlAPP.Rows[L_FirstRow + 1].ShowDetail = false;

                  }
                  else
                  {
                      LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + L_FirstRow + ",FALSE)");
		        }
                }
                // Puts the outline's summary row above its details, so the account row stays the
                // visible parent of its group.
                LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Outline.SummaryRow = Microsoft.Office.Interop.Excel.XlSummaryRow.xlSummaryAbove;
							}
		                  // Leaves the outer loop here because the account read below needs a
		                  // current record.
		                  if ( L_WUJEnties1.EOF )
		                  {
                          break;
		                  }
						}
						L_LastRow++;
						// Picks up the account of the record that ended the inner loop.
						L_Account = Convert.ToString(L_WUJEnties1["Account"]);
					}
					else
					{
						// An account missing from the sheet skips just this record, then the next
						// record's account is searched for.
						L_WUJEnties1.MoveNext();
						if(!L_WUJEnties1.EOF)
						{
							L_Account = Convert.ToString(L_WUJEnties1["Account"]);
						}
					}
				}
			}
		}

    }
}
