/*
 * Adds write-up journal entries for the current trial balance and date range beneath their account
 * rows in the open Excel report. Entries come from one query ordered by account. For each account,
 * the method finds its row in column 5, inserts one new row per entry under it, and writes an id,
 * a label and a formatted amount into columns located through FindColumnInRow10. The inserted rows
 * are then grouped as an outline and expanded or collapsed according to bShowJEDetail.
 * Sheet1Bottom is raised for every inserted row, so later searches see the grown sheet.
 */
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using System;
using System.Drawing;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		private object ProcessWUinTB()
		{
			object result;
			try
			{
				using (new FunctionTimer((Func<string>)null))
				{
					int currentRow = 0;
					string lastAccount = string.Empty;
					string columnKey = string.Empty;
					int column = 0;
					int startRow = 0;
					int groupKey = 0;
					int firstOffset = 0;
					int rowOffset = 0;
					string amountText = string.Empty;
					int startColumn = 5;
					int headerRow = 13;
					string beginDate = string.Empty;
					string endDate = string.Empty;
					// beginDate and endDate are filled by reference and then parsed with
					// DateTime.Parse, so text that does not parse as a date throws before any
					// query runs.
					LegacyReportsStaticFunctions.GetWUBinderDate(ref beginDate, ref endDate);
					// Ordering by account first is required, because the inner loop treats any
					// change of account as the end of a block.
					string sSQLString = string.Concat(new string[]
					{
						"SELECT  DISTINCT wuj.JournalEntryGuid AS WUJ_ID, wuj.JournalEntryCharNo AS Number, wujt.Abbreviation AS Abbrev, wuj.Amount, a.AccountCharNo AS Account,wuj. TransactionDt FROM  Account AS a INNER JOIN WriteUpJournalType wujt INNER JOIN WriteUpJournalEntry wuj ON  wujt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID ON  (a.AccountIntID = wuj.AccountIntID AND  a.TrialBalanceIntID = wuj.TrialBalanceIntID) WHERE  wuj.TransactionDt BETWEEN '",
						DateTime.Parse(beginDate).ToString("yyyy-MM-dd"),
						"' AND '",
						DateTime.Parse(endDate).ToString("yyyy-MM-dd"),
						"' AND  a.TrialBalanceIntID = ",
						LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString(),
						" ORDER BY a.AccountCharNo, wuj.TransactionDt, wuj.JournalEntryCharNo, wuj.JournalEntryGuid"
					});
					ADORecordSetHelper connDataSetCI = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sSQLString);
					// An empty result leaves the sheet untouched, and the method returns null.
					if (!connDataSetCI.EOF)
					{
						lastAccount = Convert.ToString(connDataSetCI["Account"]);
						columnKey = "2";
						while (!connDataSetCI.EOF)
						{
							// The search range is rebuilt on every pass because Sheet1Bottom grows
							// as rows are inserted.
							Excel.Range firstCell = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[headerRow, startColumn];
							Excel.Range lastCell = (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Bottom + 1, startColumn];
							LegacyReportsGlobalVariables.oxlAPP.Range[firstCell, lastCell].Select();
							// Searches column 5 from row 13 to one row past Sheet1Bottom for a
							// whole-cell match of the account number, starting after the active cell.
							if (((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(connDataSetCI["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing) != null)
							{
								((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(connDataSetCI["Account"], LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlWhole, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing).Activate();
								currentRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
								if (currentRow > 0)
								{
									// startRow stays on the account row, and entries go at
									// startRow + rowOffset. With the account at row 20, the first
									// entry lands in row 21 and the next in row 22.
									startRow = currentRow;
									groupKey = Convert.ToInt32(columnKey);
									firstOffset = 1;
									rowOffset = 1;
									column = LegacyReportsStaticFunctions.FindColumnInRow10(columnKey);
									if (column > 0)
									{
										while (!connDataSetCI.EOF)
										{
											column = LegacyReportsStaticFunctions.FindColumnInRow10(columnKey);
											// Rows come ordered by account, so a change of
											// account ends this block. The outer loop then
											// searches for the new account's row.
											if (Convert.ToString(connDataSetCI["Account"]) != lastAccount)
											{
												break;
											}
											if (groupKey == StringsHelper.ToDoubleSafe(columnKey))
											{
												// Each entry gets a freshly inserted, cleared row
												// marked "G4" in column 3. currentRow follows the
												// last inserted row, so three entries under row 20
												// leave currentRow at 23 and Sheet1Bottom three
												// higher.
												if (firstOffset <= rowOffset)
												{
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + rowOffset, Type.Missing]).Insert(Type.Missing, Type.Missing);
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + rowOffset, Type.Missing]).ClearContents();
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, 3]).Value2 = "G4";
													this.Sheet1Bottom++;
													currentRow++;
												}
											}
											else
											{
												groupKey = Convert.ToInt32(columnKey);
												rowOffset = 1;
											}
											// The entry id goes two columns left of the amount
											// column, and the abbreviation and number go one
											// column left.
											if (column > 0)
											{
												((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column - 2]).Value2 = connDataSetCI["WUJ_ID"].ToString();
												((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column - 1]).Value2 = Convert.ToString(connDataSetCI["Abbrev"]) + " - " + Convert.ToString(connDataSetCI["Number"]);
												amountText = Convert.ToString(connDataSetCI["Amount"]);
												// A leading apostrophe makes Excel keep the value as
												// text. For example, "1234.5" becomes 1,234.50 with
												// a trailing space in black, while "-1234.5" is
												// negated and written as (1,234.50) in red.
												if (StringsHelper.ToDoubleSafe(amountText) >= 0.0)
												{
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).Formula = "'" + StringsHelper.Format(amountText, "##,##0.00") + " ";
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).Font.Color = ColorTranslator.ToOle(Color.Black);
												}
												else
												{
													amountText = "'(" + StringsHelper.Format(-1.0 * GaldalinConvert.ToDouble(amountText), "##,##0.00") + ")";
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).Value2 = amountText;
													((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).Font.Color = ColorTranslator.ToOle(Color.Red);
												}
												((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
												((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startRow + rowOffset, column]).HorizontalAlignment = Excel.Constants.xlRight;
												lastAccount = Convert.ToString(connDataSetCI["Account"]);
												rowOffset++;
											}
											// A record whose column lookup fails is skipped
											// without using up a row offset.
											connDataSetCI.MoveNext();
										}
									}
									else
									{
										// Without a column for the key, one record is skipped
										// here, and the outer loop searches again.
										connDataSetCI.MoveNext();
									}
									// Grouping happens only when at least one row was inserted.
									// The group runs from the first inserted row to currentRow,
									// for example 21:23, with the summary on the account row above
									// it.
									if (currentRow > startRow)
									{
										((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(startRow + 1).Trim() + ":" + Conversion.Str(currentRow).Trim(), Type.Missing]).Select();
										((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Rows.Group();
										GlobalFunctions.CallDoEvents();
										if (this.bShowJEDetail)
										{
											// Excel versions below 12.0 expand or collapse the
											// group through the row's ShowDetail property. Later
											// versions use the SHOW.DETAIL macro on the account
											// row.
											if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
											{
												((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + 1, Type.Missing]).ShowDetail = true;
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + startRow.ToString() + ",TRUE)");
											}
										}
										else if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 12.0)
										{
											((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[startRow + 1, Type.Missing]).ShowDetail = false;
										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.ExecuteExcel4Macro("SHOW.DETAIL(1," + startRow.ToString() + ",FALSE)");
										}
										((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Outline.SummaryRow = Excel.XlSummaryRow.xlSummaryAbove;
									}
									// The inner loop may have consumed the last record, and
									// reading a field past the end below would fail, so the outer
									// loop stops here.
									if (connDataSetCI.EOF)
									{
										break;
									}
								}
								currentRow++;
								// lastAccount takes the next record's account, so the inner loop
								// accepts that record once the outer loop has found its row.
								lastAccount = Convert.ToString(connDataSetCI["Account"]);
							}
							else
							{
								// A record whose account is not found in the searched range is
								// skipped.
								connDataSetCI.MoveNext();
							}
						}
					}
					// On success the method always returns null, so the object result carries no
					// data.
					result = null;
				}
			}
			catch (Exception ex)
			{
				// The exception is handed to the shared aspect handler and then rethrown, so
				// callers still see the original failure.
				MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, null);
				methodExecutionArgs.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.HandleException.OnException(methodExecutionArgs);
				throw;
			}
			return result;
		}
	}
}
